// Namespaces that the recovered files import but whose contents are not used.
namespace CalmeTra.Properties { }
namespace CalmeTra.Superfilters { }
namespace CalmeTra.PatchesNet { }
namespace CalmeTra.Monitors { }
namespace CalmeTra.Core.Patches.Cms { }
namespace CalmeTra.Classes { }
namespace TokenNameSpace { }
namespace MTLib { }
namespace IntellectServer { }
namespace CnnMetatraderEA { }
