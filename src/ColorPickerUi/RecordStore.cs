/*
 * Keeps in-memory tables of group records, member records, exchange entries and tick sequence
 * records, loads them from fixed-size binary files, saves them back, and answers lookups and
 * filters over them. Groups, Members, Exchanges and the sequence arrays are static, so every
 * instance shares them, while MemberResults and GroupResults belong to one instance and hold the
 * output of the filter methods. Each file is read by dividing its length by the marshalled record
 * size and converting each block with ErrorLogger.RawMemoryToStructure; saves convert back with
 * ErrorLogger.ToBytes. Deletion takes two steps: a record is marked by setting GrType to a space,
 * and PurgeDeletedGroups or PurgeDeletedMembers later compacts the array. Records with GrType 'U'
 * are user records and go to separate files from the others.
 */
using System;
using System.Runtime.InteropServices;

namespace ColorPickerUi {
    /// <summary>
    /// The load methods need to run before the search, sort and filter methods give useful results,
    /// since those otherwise see the initial arrays of 10 default records.
    /// </summary>
    internal class RecordStore {
        public const int PresetSize = 8;
        /// <summary>
        /// Highest Sequence value found by the last LoadSequences call; 0 when the sequence file
        /// holds no records.
        /// </summary>
        public int MaxSequence;

        // Member variables
        public string[] ExchangeTable = {
            "N|Q|NASD",
            "A|Q|AMEX",
            "C|Q|CHICAGO",
            "M|Q|NATINL",
            "N|N|NYSE",
            "S|Q|S&P",
            "O|O|OPTION",
            "P|Q|PHLX"
        };
        /// <summary>
        /// Per-instance output of FilterMembersByGroup and GetMembersByType; each call replaces it
        /// with exactly the matching members.
        /// </summary>
        public CalmeTra.TMemberRecord[] MemberResults = new CalmeTra.TMemberRecord[10];
        /// <summary>
        /// Per-instance output of FilterGroups, rebuilt on every call.
        /// </summary>
        public CalmeTra.TGroupRecord[] GroupResults = new CalmeTra.TGroupRecord[10];

        /// <summary>
        /// Shared member table; the loaders replace it wholesale, AddMember grows it by one and the
        /// purge methods shrink it.
        /// </summary>
        public static CalmeTra.TMemberRecord[] Members = new CalmeTra.TMemberRecord[10];
        /// <summary>
        /// Filled with eight entries by LoadExchangeTable and searched by LookupExchange.
        /// </summary>
        public static ExchangeEntry[] Exchanges = new ExchangeEntry[10];
        /// <summary>
        /// Shared group table; ReadGroupsFromFiles, ReadGroupsFromPath and LoadAllRecords replace
        /// it, while AddOrUpdateGroup and UpsertGroup can append one record.
        /// </summary>
        public static CalmeTra.TGroupRecord[] Groups = new CalmeTra.TGroupRecord[10];
        /// <summary>
        /// Filled by LoadSequences and written back by SaveSequences; FilterSequences reads from
        /// it.
        /// </summary>
        static TickRecord2[] Sequences = new TickRecord2[10];
        /// <summary>
        /// Result of the last FilterSequences call.
        /// </summary>
        internal  static TickRecord2[] FilteredSequences = new TickRecord2[10];

        /// <summary>
        /// Orders Members in place by the used part of each name, comparing every pair x&lt;y and
        /// swapping when the left name sorts after the right, which leaves names ascending after
        /// O(n²) comparisons.
        /// </summary>
        private void SortMembersByName() {
            //-------------------------------------------------------------------------
            // SortmdbyName
            //
            // Sorts the member array by name only
            //
            // Preset:
            //
            // Postset:
            //         整理する前の値--Members
            //整理したデータの格納場所--Members
            //-------------------------------------------------------------------------
            try {
                int x, y;
                int i;
                i = Members.Length;
                for (x = 0; x < i; x++) {
                    for (y = x + 1; y < i; y++) {
                        // Only the first NameLength characters count, so padding after the name
                        // never affects order; a NameLength beyond the array makes Substring
                        // throw, and the sort stops where it is with the error logged.
                        if (string.Compare(new string(Members[x].Name).Substring(0, Members[x].NameLength), new string(Members[y].Name).Substring(0, Members[y].NameLength)) == 1) {
                            //swaps if not in order
                            CalmeTra.TMemberRecord tmp = Members[x];
                            // After the inner loop for x ends, position x holds the smallest of
                            // the names from x onward.
                            Members[x] = Members[y];
                            Members[y] = tmp;
                        }
                    }
                }

                return;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }

        }


        /// <summary>
        /// Selects members whose GrType equals type and whose used code equals code, keeping their
        /// Members order. The first pass counts so MemberResults can be sized exactly, and the
        /// second pass copies with the same test; the two tests must stay identical or the copy
        /// index runs past the array.
        /// </summary>
        public void FilterMembersByGroup(char type, string code) {
            //-------------------------------------------------------------------------
            // GetMemPerTypeCode
            //
            // Gets all the Members with the given type - code
            //   sets cnt to how many found
            //
            // Preset:
            //      Type - type:
            //      Code - code:
            // Postset:
            //      members in MemberResults
            //-------------------------------------------------------------------------
            try {
                int i, tmpLimit;
                int cnt = 0;
                tmpLimit = Members.Length;
                for (i = 0; i < tmpLimit; i++) {
                    // The compare is case-sensitive and code is not trimmed, so an argument of "U3
                    // " does not match a stored "U3".
                    if ((Members[i].GrType == type) && (string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), code) == 0))
                        cnt++;
                }

                // A count of zero leaves MemberResults as an empty array rather than null.
                System.Array.Resize(ref MemberResults, cnt);
                cnt = 0;
                for (i = 0; i < tmpLimit; i++) {
                    if ((Members[i].GrType == type) && (string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), code) == 0)) {
                        //store it
                        MemberResults[cnt] = Members[i];
                        cnt++;
                    }
                }

                return;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Orders Groups by GrType character code ascending and, for equal types, by the whole name
        /// array including its padding, with the same pairwise swap scheme as SortMembersByName.
        /// </summary>
        private void SortGroupsByTypeAndName() {
            //-------------------------------------------------------------------------
            // SortIndbyName
            //
            // Sorts the Index array by type and then Name
            //
            // Preset:
            //  整理する最初のデータ--Groups
            //
            // Postset:
            //          整理したデータ--Groups
            //-------------------------------------------------------------------------
            try {
                int x, y, i;
                CalmeTra.TGroupRecord tmp;
                tmp = new CalmeTra.TGroupRecord();

                i = Groups.Length;
                for (x = 0; x < i; x++) {
                    for (y = x + 1; y < i; y++) {
                        // Example: types 'A' and 'U' keep 'A' first whatever the names; two 'U'
                        // groups named "BETA" and "ALPHA" swap so "ALPHA" comes first.
                        if (Groups[x].GrType > Groups[y].GrType || (Groups[x].GrType == Groups[y].GrType && string.Compare(new string(Groups[x].GrName), new string(Groups[y].GrName)) == 1)) {
                            //swaps if not in order
                            tmp = Groups[x];
                            Groups[x] = Groups[y];
                            Groups[y] = tmp;
                        }
                    }
                }

                return;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Builds Groups from two record files under RootDirectory, groups.dat records first and
        /// apd.dat records after them, then sorts the combined array by type and name.
        /// </summary>
        public void ReadGroupsFromFiles() {
            //-------------------------------------------------------------------------
            // LoadIndexFile
            //
            // Loads the Index (Group) files
            //
            // Action: Loads Index files - groups.dat and apd.dat
            //
            // Postset: Groups, sorted by type and name
            //-------------------------------------------------------------------------
            try {
                int i, GrCount, ApdCount;
                //Groups
                System.IO.FileStream fg;
                //Apd
                System.IO.FileStream fa;
                // Built by plain concatenation, so RootDirectory has to end with a path separator
                // for the file to land inside it.
                string fp = CalmeTra.BroadCastConverterObj.RootDirectory + "groups.dat";
                string fap;
                byte[] a, b;
                //----Groups----
                if (System.IO.File.Exists(fp))
                    fg = new System.IO.FileStream(fp, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                else
                    fg = new System.IO.FileStream(fp, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                //----Apd----
                fap = CalmeTra.BroadCastConverterObj.RootDirectory + "apd.dat";
                // Same open-or-create rule as groups.dat: a missing file is created empty and
                // contributes no records.
                if (System.IO.File.Exists(fap)) {
                    //already exists
                    fa = new System.IO.FileStream(fap, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                } else {
                    //else create
                    fa = new System.IO.FileStream(fap, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                }

                //------Read into array----
                GrCount = (int)(fg.Length / System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord()));
                // Integer division drops any trailing partial record. Example: with a 40-byte
                // record and a 100-byte file the count is 2 and the last 20 bytes are ignored.
                ApdCount = (int)(fa.Length / System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord()));
                //resize and read in grecords
                a = new byte[System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord())];
                b = new byte[System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord())];
                // One array holds both files: indices 0 to GrCount-1 come from groups.dat and
                // GrCount onward from apd.dat, until the sort mixes them.
                System.Array.Resize(ref Groups, GrCount + ApdCount);
                // Reads are sequential, so file order becomes array order before sorting.
                for (i = 0; i < GrCount; i++) {
                    // Each record is converted right after its read, which lets the same buffer be
                    // reused for the next record.
                    int n2 = fg.Read(a, 0, System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord()));
                    Groups[i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TGroupRecord>(a);
                }

                //-----For APD-------
                for (i = 0; i < ApdCount; i++) {
                    int n2 = fa.Read(b, 0, System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord()));
                    // Offset by GrCount so apd.dat records follow the groups.dat ones.
                    Groups[GrCount + i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TGroupRecord>(b);
                }

                fg.Close();
                fa.Close();

                //----------Sort-----------
                SortGroupsByTypeAndName();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Copies groups of the given type into GroupResults in Groups order; with hide set, groups
        /// carrying any of six internal names are left out.
        /// </summary>
        public void FilterGroups(char type, bool hide) {
            //-------------------------------------------------------------------------
            // GetIndPerType
            //
            // Gets all the Indexes of with the given type and put it into GroupResults
            //
            // Preset:
            //      Type - type:
            //         hide - hide:
            // Postset:
            //      indecies in - GroupResults
            //-------------------------------------------------------------------------
            try {
                int i, tmpLimit;
                int cnt = 0;
                // With GroupResults null, Array.Resize below allocates a new array of the counted
                // size.
                GroupResults = null;
                tmpLimit = Groups.Length;

                for (i = 0; i < tmpLimit; i++) {
                    // The type test comes first, so the hidden names are only checked among groups
                    // of the requested type.
                    if (Groups[i].GrType == type) {
                        if (hide) {
                            //hide internal index
                            string grName = new string(Groups[i].GrName).TrimEnd(' ', '\0');
                            if (grName == "SPREADS") continue;
                            if (grName == "ARBITRAGE") continue;
                            if (grName == "SPLIT") continue;
                            if (grName == "LOCKED") continue;
                            if (grName == "STUB") continue;
                            if (grName == "INVALID") continue;
                        }

                        cnt++;
                    }
                }


                //store all the values
                System.Array.Resize(ref GroupResults, cnt);
                // The second pass repeats the exact type and hide tests of the counting pass;
                // changing one without the other breaks the match between cnt and the array
                // length.
                cnt = 0;
                for (i = 0; i < tmpLimit; i++) {
                    if (Groups[i].GrType == type) {
                        if (hide) {
                            //hide internal index
                            string grName = new string(Groups[i].GrName).TrimEnd(' ', '\0');
                            if (grName == "SPREADS") continue;
                            if (grName == "ARBITRAGE") continue;
                            if (grName == "SPLIT") continue;
                            if (grName == "LOCKED") continue;
                            if (grName == "STUB") continue;
                            if (grName == "INVALID") continue;
                        }

                        GroupResults[cnt] = Groups[i];
                        cnt++;
                    }
                }


                return;

            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Finds a group by type and code and overwrites its code and name, or appends a new group
        /// at the end when none exists; the new record is not sorted into place.
        /// </summary>
        public void AddOrUpdateGroup(char type, string code, string name) {
            //-------------------------------------------------------------------------
            // UpdateIndex
            //
            // Preset:
            //          type --type
            //          code--code
            //          cname--name
            //
            // Postset:
            //-------------------------------------------------------------------------

            try {
                // TrimEnd with an empty char array removes trailing whitespace; FindGroupIndex
                // also trims leading whitespace from the code.
                int i = FindGroupIndex(type, code.TrimEnd(new char[] { }));

                // -1 from FindGroupIndex is the only signal that a new slot is needed.
                if (i == -1) {
                    //not found, have to create
                    i = Groups.Length;
                    System.Array.Resize(ref Groups, i + 1);
                }

                Groups[i].GrType = type;
                // The code is stored padded to 6 characters with its real length kept separately.
                // Example: "U12  " becomes "U12   " with GrCodeLength 3.
                Groups[i].GrCode = code.TrimEnd(new char[] { }).PadRight(6).ToCharArray();
                Groups[i].GrCodeLength = (byte)code.TrimEnd(new char[] { }).Length;
                // The name is padded to 30 characters. Example: "Tech Stocks" gives a 30-character
                // array with GrNameLength 11.
                Groups[i].GrName = name.TrimEnd(new char[] { }).PadRight(30).ToCharArray();
                Groups[i].GrNameLength = (byte)name.TrimEnd(new char[] { }).Length;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Linear search returning the index of the first group with the given type and exact code,
        /// or -1; if an exception occurs it is logged and -1 is returned.
        /// </summary>
        public int FindGroupIndex(char type, string code) {
            //-------------------------------------------------------------------------
            // SearchForIndex
            //
            // Searches for an index (Group - GrType)
            //   with type and code, -1 if not found
            //-------------------------------------------------------------------------
            int i;
            int k;
            int index = -1;
            try {
                k = Groups.Length;
                for (i = 0; i < k; i++) {
                    // The stored code is cut to GrCodeLength and the argument is trimmed at both
                    // ends, so " U3 " finds a group stored as "U3    " with length 3.
                    if (Groups[i].GrType == type && string.Compare(new string(Groups[i].GrCode).Substring(0, Groups[i].GrCodeLength), code.Trim()) == 0) {
                        index = i;
                        break;
                    }
                }


                //error handler
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
            return index;
        }

        /// <summary>
        /// Parses the ExchangeTable strings into Exchanges; each splits on '|' into exchange
        /// letter, exchange type letter and code name. Example: "S|Q|S&amp;P" gives Exchange 'S',
        /// ExchangeType 'Q', Code "S&amp;P" and CodeLength 3.
        /// </summary>
        public void LoadExchangeTable() {
            try {
                int i;
                // Resize and loop both use a fixed count of 8, matching the eight table entries; a
                // ninth entry needs both changed.
                System.Array.Resize(ref Exchanges, 8);
                for (i = 0; i < 8; i++) {
                    string[] aa = ExchangeTable[i].Split('|');
                    // Convert.ToChar of a string throws unless the string is exactly one character
                    // long, which each table field here satisfies.
                    Exchanges[i].Exchange = Convert.ToChar(aa[0]);
                    Exchanges[i].ExchangeType = Convert.ToChar(aa[1]);
                    Exchanges[i].Code = aa[2].ToCharArray();
                    Exchanges[i].CodeLength = (byte)aa[2].Length;
                }

                return;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Maps an exchange code name to its letters, the first matching Exchanges entry winning;
        /// when nothing matches, exchange stays ' ' and exchangeType stays 'X'. Example: "NYSE"
        /// gives exchange 'N' and exchangeType 'N', "PHLX" gives 'P' and 'Q'.
        /// </summary>
        public void LookupExchange(string code, out char exchangeType, out char exchange) {
            //----------------------------------------------------------
            // ExchPetNameToChar()
            //
            // Converts a Exchange pet name to its short name (ingroup format)
            // Caution: exchangeType contains the code character
            // if not found, value X is returned
            //----------------------------------------------------------
            int i;
            int tmpLimit;
            exchange = ' ';
            exchangeType = 'X';
            tmpLimit = Exchanges.Length;
            for (i = 0; i < tmpLimit; i++) {
                // The compare is case-sensitive, so "nyse" ends with the not-found values; there
                // is no try/catch, so exceptions reach the caller.
                if (string.Compare(new string(Exchanges[i].Code).Substring(0, Exchanges[i].CodeLength), code) == 0) {
                    //match
                    exchange = Exchanges[i].Exchange;
                    exchangeType = Exchanges[i].ExchangeType;
                    break;
                }
            }
        }

        /// <summary>
        /// Orders Groups by GrType and then by ascending GrNameLength, using the stored lengths
        /// rather than the name text; the swap scheme is not stable, so groups with equal type and
        /// length can change relative order.
        /// </summary>
        internal void SortGroupsByNameLength() {
            // Sorts the Index array by type and then name length
            try {
                int x, y, i;
                CalmeTra.TGroupRecord tmp;

                i = Groups.Length;
                for (x = 0; x < i; x++) {
                    for (y = x + 1; y < i; y++) {
                        if (Groups[x].GrType > Groups[y].GrType || (Groups[x].GrType == Groups[y].GrType && Groups[x].GrNameLength > Groups[y].GrNameLength)) {
                            //swaps if not in order
                            tmp = Groups[x];
                            Groups[x] = Groups[y];
                            Groups[y] = tmp;
                        }
                    }
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Builds Members from two member files under RootDirectory, the first file's records
        /// followed by the second's; unlike ReadGroupsFromFiles it does not sort afterwards.
        /// </summary>
        public void ReadMembersFromFiles() {
            // Loads the member records from both member files
            try {
                int i, firstCount, secondCount, size;
                System.IO.FileStream first, second;
                // File names come from EmbeddedStringTable; SaveMembers writes back only to this
                // first file.
                string firstPath = CalmeTra.BroadCastConverterObj.RootDirectory + EmbeddedStringTable.ReadString(73845);
                string secondPath;
                byte[] a, b;
                if (System.IO.File.Exists(firstPath))
                    first = new System.IO.FileStream(firstPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                else
                    first = new System.IO.FileStream(firstPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                secondPath = CalmeTra.BroadCastConverterObj.RootDirectory + EmbeddedStringTable.ReadString(73872);
                if (System.IO.File.Exists(secondPath))
                    second = new System.IO.FileStream(secondPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                else
                    second = new System.IO.FileStream(secondPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                // Record count is the file length divided by the marshalled TMemberRecord size, so
                // a partial trailing record is ignored.
                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TMemberRecord());
                firstCount = (int)(first.Length / size);
                secondCount = (int)(second.Length / size);
                a = new byte[size];
                b = new byte[size];
                // Members is replaced entirely, so records added in memory and not yet saved are
                // dropped.
                System.Array.Resize(ref Members, firstCount + secondCount);
                for (i = 0; i < firstCount; i++) {
                    first.Read(a, 0, size);
                    Members[i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TMemberRecord>(a);
                }

                for (i = 0; i < secondCount; i++) {
                    second.Read(b, 0, size);
                    // The second file's records start at index firstCount.
                    Members[firstCount + i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TMemberRecord>(b);
                }

                first.Close();
                second.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Orders Members by ascending NameLength only, ignoring group and text, with the same
        /// pairwise swap scheme; the outer loop stops one early since the last position has nothing
        /// left to compare with.
        /// </summary>
        internal void SortMembersByNameLength() {
            // Sorts the member array by name length
            try {
                int x, y, i;
                CalmeTra.TMemberRecord tmp;

                i = Members.Length;
                for (x = 0; x < i - 1; x++) {
                    for (y = x + 1; y < i; y++) {
                        if (Members[x].NameLength > Members[y].NameLength) {
                            //swaps if not in order
                            tmp = Members[x];
                            Members[x] = Members[y];
                            Members[y] = tmp;
                        }
                    }
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Returns the first code made of the upper-cased type letter and a number counting up from
        /// 1 that no group uses, checking codes of every type. Example: type 'u' with groups coded
        /// U1 and U2 gives "U3". If 1 through 9998 are all taken, the loop ends with code holding
        /// the last candidate tried.
        /// </summary>
        public string NextFreeCode(char type) {
            // Returns the first code (type + number) not used by any group
            string code = null;
            try {
                int i, j;
                bool found;
                for (i = 1; i < 9999; i++) {
                    code = type.ToString().ToUpper() + i.ToString();
                    found = false;
                    for (j = 0; j < Groups.Length; j++) {
                        // The stored code is cut to its used length, so padding in the array does
                        // not prevent a match with the candidate.
                        if (string.Compare(new string(Groups[j].GrCode).Substring(0, Groups[j].GrCodeLength), code.TrimEnd(new char[] { })) == 0) {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        break;
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
            return code;
        }

        /// <summary>
        /// Replaces the member that FindMemberIndex matches, or appends the record when none
        /// matches; nothing is sorted afterwards.
        /// </summary>
        public void AddMember(CalmeTra.TMemberRecord member) {
            try {
                int i = FindMemberIndex(member);

                if (i == -1) {
                    //not found, have to create
                    i = Members.Length;
                    // Growing by one copies the whole array on every new member.
                    System.Array.Resize(ref Members, i + 1);
                }

                // The whole record is assigned, so a matched member gets the new name and every
                // other field too.
                Members[i] = member;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Linear search for the first member equal on GrType, Exch, Code and the used part of
        /// GrCode; Name plays no part, so records differing only by name count as the same member.
        /// Returns -1 when none matches or after a logged exception.
        /// </summary>
        public int FindMemberIndex(CalmeTra.TMemberRecord member) {
            // Searches for a member with the same type, exchange, code and group code
            int i;
            int k;
            int index = -1;
            try {
                k = Members.Length;
                for (i = 0; i < k; i++) {
                    if (Members[i].GrType == member.GrType && Members[i].Exch == member.Exch && Members[i].Code == member.Code && string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), new string(member.GrCode).Substring(0, member.GrCodeLength)) == 0) {
                        index = i;
                        break;
                    }
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
            return index;
        }

        /// <summary>
        /// Sets GrType to ' ' on every member matching the group's type and code; the records stay
        /// in Members until PurgeDeletedMembers removes them, and the group record itself is left
        /// alone, unlike RemoveMembersOfGroup.
        /// </summary>
        public void MarkMembersDeleted(CalmeTra.TGroupRecord group) {
            // Marks all members of the group as deleted
            try {
                int i;
                int k = Members.Length;
                for (i = 0; i < k; i++) {
                    // Once marked, a member no longer matches lookups by its old type.
                    if (Members[i].GrType == group.GrType && new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength) == new string(group.GrCode).Substring(0, group.GrCodeLength))
                        Members[i].GrType = ' ';
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Counts sequences with the given exchange and token, sizes FilteredSequences to that
        /// count, then copies them in Sequences order; no match leaves an empty array, and there is
        /// no try/catch.
        /// </summary>
        public static void FilterSequences(char exchange, int token) {
            // Gets all the sequences of the given exchange and token into FilteredSequences
            int i, tmpLimit;
            int cnt = 0;
            FilteredSequences = new TickRecord2[0];
            tmpLimit = Sequences.Length;
            for (i = 0; i < tmpLimit; i++) {
                if (Sequences[i].Exchange == exchange && Sequences[i].Token == token)
                    cnt++;
            }

            System.Array.Resize(ref FilteredSequences, cnt);
            cnt = 0;
            for (i = 0; i < tmpLimit; i++) {
                if (Sequences[i].Exchange == exchange && Sequences[i].Token == token) {
                    FilteredSequences[cnt] = Sequences[i];
                    cnt++;
                }
            }
        }

        /// <summary>
        /// Replaces Sequences with the contents of the sequence file and records the largest
        /// Sequence value in MaxSequence.
        /// </summary>
        public void LoadSequences() {
            // Loads the sequence file and keeps the highest sequence number
            try {
                int i, count, size;
                System.IO.FileStream fs;
                // The path is used as given, without RootDirectory, so unless the string is
                // absolute it resolves against the current directory.
                string fp = EmbeddedStringTable.ReadString(73899);
                byte[] a;
                if (System.IO.File.Exists(fp))
                    fs = new System.IO.FileStream(fp, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
                else
                    fs = new System.IO.FileStream(fp, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

                // Reset before the loop, so an empty or newly created file leaves MaxSequence at
                // 0. Example: sequences 5, 9 and 3 give 9.
                MaxSequence = 0;
                size = System.Runtime.InteropServices.Marshal.SizeOf(new TickRecord2());
                count = (int)(fs.Length / size);
                System.Array.Resize(ref Sequences, count);
                a = new byte[size];
                for (i = 0; i < count; i++) {
                    fs.Read(a, 0, size);
                    Sequences[i] = ErrorLogger.RawMemoryToStructure<TickRecord2>(a);
                    if (MaxSequence < Sequences[i].Sequence)
                        MaxSequence = Sequences[i].Sequence;
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Keeps only user records: every group and member whose GrType is not 'U' is marked with '
        /// ', and the two purges then remove them, so afterwards Groups and Members hold only 'U'
        /// records.
        /// </summary>
        public void PurgeMarkedRecords() {
            // Marks every group and member that is not a user record as deleted, then removes them
            try {
                int i, k;
                k = Groups.Length;
                for (i = 0; i < k; i++) {
                    if (Groups[i].GrType != 'U')
                        Groups[i].GrType = ' ';
                }

                k = Members.Length;
                for (i = 0; i < k; i++) {
                    if (Members[i].GrType != 'U')
                        Members[i].GrType = ' ';
                }

                PurgeDeletedGroups();
                PurgeDeletedMembers();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Removes groups marked with ' ' and keeps the rest in their original order; returns at
        /// once when nothing is marked.
        /// </summary>
        public void PurgeDeletedGroups() {
            // Removes the groups marked as deleted
            try {
                CalmeTra.TGroupRecord[] tmp;
                int total = Groups.Length;
                int deleted = 0;
                int i, cnt;
                for (i = 0; i < total; i++) {
                    if (Groups[i].GrType == ' ')
                        deleted++;
                }

                if (deleted == 0)
                    return;

                // A copy is needed because Array.Resize keeps only the first total-deleted
                // elements, which can include marked records and drop kept ones at the tail.
                // Example: five groups with positions 1 and 3 marked shrink to three holding old
                // positions 0, 2 and 4.
                tmp = new CalmeTra.TGroupRecord[total];
                for (i = 0; i < total; i++)
                    tmp[i] = Groups[i];

                System.Array.Resize(ref Groups, total - deleted);
                cnt = 0;
                for (i = 0; i < total; i++) {
                    if (tmp[i].GrType != ' ') {
                        Groups[cnt] = tmp[i];
                        cnt++;
                    }
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Same compaction as PurgeDeletedGroups, applied to Members.
        /// </summary>
        public void PurgeDeletedMembers() {
            // Removes the members marked as deleted
            try {
                CalmeTra.TMemberRecord[] tmp;
                int total = Members.Length;
                int deleted = 0;
                int i, cnt;
                for (i = 0; i < total; i++) {
                    if (Members[i].GrType == ' ')
                        deleted++;
                }

                if (deleted == 0)
                    return;

                tmp = new CalmeTra.TMemberRecord[total];
                for (i = 0; i < total; i++)
                    tmp[i] = Members[i];

                // The new length equals the number of survivors, so the copy loop fills every slot
                // exactly once.
                System.Array.Resize(ref Members, total - deleted);
                cnt = 0;
                for (i = 0; i < total; i++) {
                    if (tmp[i].GrType != ' ') {
                        Members[cnt] = tmp[i];
                        cnt++;
                    }
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Replaces the whole record of the group matching type and code, or appends it; unlike
        /// AddOrUpdateGroup it stores the record as given, without padding or trimming.
        /// </summary>
        public void UpsertGroup(CalmeTra.TGroupRecord group) {
            try {
                // The incoming code is cut to GrCodeLength before the lookup, so padding in the
                // record does not prevent a match.
                int i = FindGroupIndex(group.GrType, new string(group.GrCode).Substring(0, group.GrCodeLength));

                if (i == -1) {
                    //not found, have to create
                    i = Groups.Length;
                    System.Array.Resize(ref Groups, i + 1);
                }

                Groups[i] = group;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Rewrites groups.dat under RootDirectory with every group whose type is not 'U'; user
        /// groups go to their own file through SaveUserGroups.
        /// </summary>
        public void SaveGroups() {
            // Writes all groups that are not user records to groups.dat
            try {
                int i, k, size;
                System.IO.FileStream fs;
                string fp = CalmeTra.BroadCastConverterObj.RootDirectory + "groups.dat";
                // Deleting first means the new file ends at the last record written, with no old
                // bytes left behind.
                if (System.IO.File.Exists(fp))
                    System.IO.File.Delete(fp);
                fs = new System.IO.FileStream(fp, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord());
                k = Groups.Length;
                for (i = 0; i < k; i++) {
                    // Records marked ' ' are not 'U', so they are written too unless a purge has
                    // removed them beforehand.
                    if (Groups[i].GrType != 'U')
                        fs.Write(ErrorLogger.ToBytes(Groups[i]), 0, size);
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Same as SaveGroups for members, writing to the first of the two member files that
        /// ReadMembersFromFiles reads.
        /// </summary>
        public void SaveMembers() {
            // Writes all members that are not user records to the member file
            try {
                int i, k, size;
                System.IO.FileStream fs;
                string fp = CalmeTra.BroadCastConverterObj.RootDirectory + EmbeddedStringTable.ReadString(73845);
                if (System.IO.File.Exists(fp))
                    System.IO.File.Delete(fp);
                fs = new System.IO.FileStream(fp, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TMemberRecord());
                k = Members.Length;
                for (i = 0; i < k; i++) {
                    if (Members[i].GrType != 'U')
                        fs.Write(ErrorLogger.ToBytes(Members[i]), 0, size);
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Case-insensitive exact name match within a type, first hit wins; there is no try/catch,
        /// so a null name or a NameLength beyond the array throws to the caller. Example: "tech"
        /// finds a group of that type named "TECH".
        /// </summary>
        public int FindGroupByName(char type, string name) {
            // Searches for a group by type and name, ignoring case; -1 if not found
            int i;
            int k;
            int index = -1;
            k = Groups.Length;
            name = name.ToUpper();
            for (i = 0; i < k; i++) {
                if (Groups[i].GrType == type && new string(Groups[i].GrName).Substring(0, Groups[i].GrNameLength).ToUpper() == name) {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Marks the first group matching type and code, then every member with that type and code,
        /// all by setting GrType to ' '; nothing is removed until the purge methods run.
        /// </summary>
        public void RemoveMembersOfGroup(CalmeTra.TGroupRecord group) {
            // Marks the group and all of its members as deleted
            try {
                int i, k;
                k = Groups.Length;
                for (i = 0; i < k; i++) {
                    if (Groups[i].GrType == group.GrType && new string(Groups[i].GrCode).Substring(0, Groups[i].GrCodeLength) == new string(group.GrCode).Substring(0, group.GrCodeLength)) {
                        // Only the first matching group is marked.
                        Groups[i].GrType = ' ';
                        break;
                    }
                }

                k = Members.Length;
                for (i = 0; i < k; i++) {
                    if (Members[i].GrType == group.GrType && new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength) == new string(group.GrCode).Substring(0, group.GrCodeLength))
                        Members[i].GrType = ' ';
                }
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Replaces Groups and Members with records read from the two user files, turning each
        /// on-disk GroupEntry and MemberEntry into a 'U' record; when a file yielded records, the
        /// converted set is written out through SaveUserGroups or SaveUserMembers.
        /// </summary>
        public void LoadAllRecords() {
            // Loads the user groups and members and converts them to user records ('U')
            try {
                int i, count;
                string fp;
                System.IO.FileStream fg, fm;
                GroupEntry group = new GroupEntry();
                MemberEntry member = new MemberEntry();
                byte[] a, b;

                //----Groups----
                fp = EmbeddedStringTable.ReadString(73922);
                if (System.IO.File.Exists(fp))
                    fg = new System.IO.FileStream(fp, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                else
                    fg = new System.IO.FileStream(fp, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

                // Count uses the on-disk GroupEntry size, not the TGroupRecord size used by the
                // other loaders.
                count = (int)(fg.Length / System.Runtime.InteropServices.Marshal.SizeOf(group));
                // Groups is cut to exactly count entries, so previously loaded groups beyond that
                // are dropped.
                System.Array.Resize(ref Groups, count);
                a = new byte[System.Runtime.InteropServices.Marshal.SizeOf(group)];
                for (i = 0; i < count; i++) {
                    fg.Read(a, 0, a.Length);
                    group = ErrorLogger.RawMemoryToStructure<GroupEntry>(a);
                    Groups[i].GrType = 'U';
                    // The numeric code becomes text with a 'U' prefix. Example: Code 7 gives
                    // GrCode "U7    " and GrCodeLength 2.
                    Groups[i].GrCode = ("U" + group.Code.ToString()).PadRight(6).ToCharArray();
                    Groups[i].GrCodeLength = (byte)("U" + group.Code.ToString()).TrimEnd(new char[] { }).Length;
                    // Name array and used length are taken over from the entry unchanged.
                    Groups[i].GrName = group.Name;
                    Groups[i].GrNameLength = group.NameLength;
                }

                fg.Close();
                // Saving runs only when records were read, so an empty or new user file leaves the
                // target file untouched.
                if (count > 0)
                    SaveUserGroups(CalmeTra.BroadCastConverterObj.GroupFileName);

                //----Members----
                fp = EmbeddedStringTable.ReadString(73974);
                if (System.IO.File.Exists(fp))
                    fm = new System.IO.FileStream(fp, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
                else
                    fm = new System.IO.FileStream(fp, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

                count = (int)(fm.Length / System.Runtime.InteropServices.Marshal.SizeOf(member));
                // Members is cut to the user member count in the same way.
                System.Array.Resize(ref Members, count);
                b = new byte[System.Runtime.InteropServices.Marshal.SizeOf(member)];
                for (i = 0; i < count; i++) {
                    fm.Read(b, 0, b.Length);
                    member = ErrorLogger.RawMemoryToStructure<MemberEntry>(b);
                    Members[i].GrType = 'U';
                    // Member codes are not padded here; SaveUserMembers pads GrCode to 6 and Name
                    // to 50 before writing.
                    Members[i].GrCode = ("U" + member.Code.ToString()).ToCharArray();
                    Members[i].GrCodeLength = (byte)Members[i].GrCode.Length;
                    Members[i].Exch = member.Exchange;
                    Members[i].ExchType = member.ExchangeType;
                    // Number becomes the member Code, which FindMemberIndex uses as part of a
                    // member's identity.
                    Members[i].Code = member.Number;
                    Members[i].Name = member.Name;
                    Members[i].NameLength = member.NameLength;
                }

                fm.Close();
                if (count > 0)
                    SaveUserMembers(CalmeTra.BroadCastConverterObj.MemberFileName);
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Writes every entry of Sequences to the sequence file starting at its beginning, one
        /// marshalled TickRecord2 each; there is no try/catch, so I/O errors reach the caller.
        /// </summary>
        public void SaveSequences() {
            int i, count, size;
            System.IO.FileStream fs = new System.IO.FileStream(EmbeddedStringTable.ReadString(73899), System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite);
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
            size = System.Runtime.InteropServices.Marshal.SizeOf(new TickRecord2());
            count = Sequences.Length;
            for (i = 0; i < count; i++)
                bw.Write(ErrorLogger.ToBytes(Sequences[i]), 0, size);
            // Closing the BinaryWriter also closes fs, so the following Close has no further
            // effect.
            bw.Close();
            fs.Close();
        }

        /// <summary>
        /// Replaces Members with the records of the given file, creating an empty file when it is
        /// missing; no sorting follows.
        /// </summary>
        public void ReadMembersFromPath(string path) {
            // Loads the member records from the given file
            try {
                int i, count, size;
                System.IO.FileStream fs;
                byte[] a;
                if (System.IO.File.Exists(path))
                    fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                else
                    fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TMemberRecord());
                count = (int)(fs.Length / size);
                a = new byte[size];
                System.Array.Resize(ref Members, count);
                for (i = 0; i < count; i++) {
                    fs.Read(a, 0, size);
                    Members[i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TMemberRecord>(a);
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Replaces Groups with the records of the given file, creating it empty when missing, then
        /// sorts by type and name.
        /// </summary>
        public void ReadGroupsFromPath(string path) {
            // Loads the group records from the given file and sorts them
            try {
                int i, count, size;
                System.IO.FileStream fs;
                byte[] a;
                if (System.IO.File.Exists(path))
                    fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                else
                    fs = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord());
                count = (int)(fs.Length / size);
                a = new byte[size];
                System.Array.Resize(ref Groups, count);
                for (i = 0; i < count; i++) {
                    fs.Read(a, 0, size);
                    Groups[i] = ErrorLogger.RawMemoryToStructure<CalmeTra.TGroupRecord>(a);
                }

                fs.Close();
                SortGroupsByTypeAndName();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Writes only 'U' members to fileName, replacing any existing file. Each user member is
        /// first normalised inside Members: Name padded to 50, NameLength set from the trimmed
        /// name, GrCode trimmed and padded to 6, GrCodeLength set to its trimmed length. Example:
        /// name "ACME" and code "U7" become a 50-character name with NameLength 4 and "U7    " with
        /// GrCodeLength 2.
        /// </summary>
        internal void SaveUserMembers(string fileName) {
            // Pads and writes the user members ('U') to the given file
            try {
                int i, k, size;
                System.IO.FileStream fs;
                char[] name;
                char[] code;
                if (System.IO.File.Exists(fileName)) {
                    System.IO.File.Delete(fileName);
                    // The file was just deleted, so OpenOrCreate creates it anew.
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                } else
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TMemberRecord());
                k = Members.Length;
                for (i = 0; i < k; i++) {
                    if (Members[i].GrType == 'U') {
                        name = Members[i].Name;
                        code = new string(Members[i].GrCode).TrimEnd(new char[] { }).ToCharArray();
                        Members[i].Name = new string(name).PadRight(50).ToCharArray();
                        // Length comes from the trimmed name, so trailing spaces already in the
                        // array do not count.
                        Members[i].NameLength = (byte)new string(name).TrimEnd(new char[] { }).Length;
                        Members[i].GrCode = new string(code).PadRight(6).ToCharArray();
                        Members[i].GrCodeLength = (byte)code.Length;
                        // Members[i] was changed before this write, so the in-memory table keeps
                        // the padded form as well.
                        fs.Write(ErrorLogger.ToBytes(Members[i]), 0, size);
                    }
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Writes only 'U' groups to fileName, replacing any existing file; unlike SaveUserMembers
        /// it writes records as stored, without padding.
        /// </summary>
        internal void SaveUserGroups(string fileName) {
            // Writes the user groups ('U') to the given file
            try {
                int i, k, size;
                System.IO.FileStream fs;
                if (System.IO.File.Exists(fileName)) {
                    System.IO.File.Delete(fileName);
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                } else
                    fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

                size = System.Runtime.InteropServices.Marshal.SizeOf(new CalmeTra.TGroupRecord());
                k = Groups.Length;
                for (i = 0; i < k; i++) {
                    if (Groups[i].GrType == 'U')
                        fs.Write(ErrorLogger.ToBytes(Groups[i]), 0, size);
                }

                fs.Close();
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
            }
        }

        /// <summary>
        /// Same match rule as FilterMembersByGroup, case-sensitive and without trimming code, but
        /// only counts; there is no try/catch.
        /// </summary>
        public int CountMembers(char type, string code) {
            // Counts the members with the given type - code
            int i, tmpLimit;
            int cnt = 0;
            tmpLimit = Members.Length;
            for (i = 0; i < tmpLimit; i++) {
                if (Members[i].GrType == type && string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), code) == 0)
                    cnt++;
            }
            return cnt;
        }

        /// <summary>
        /// Same two-pass selection as FilterMembersByGroup, returning MemberResults itself; after a
        /// logged exception it returns null.
        /// </summary>
        public CalmeTra.TMemberRecord[] GetMembersByType(char type, string code) {
            // Gets all the Members with the given type - code into MemberResults and returns them
            try {
                int i, tmpLimit;
                int cnt = 0;
                tmpLimit = Members.Length;
                for (i = 0; i < tmpLimit; i++) {
                    if (Members[i].GrType == type && string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), code) == 0)
                        cnt++;
                }

                System.Array.Resize(ref MemberResults, cnt);
                cnt = 0;
                for (i = 0; i < tmpLimit; i++) {
                    if (Members[i].GrType == type && string.Compare(new string(Members[i].GrCode).Substring(0, Members[i].GrCodeLength), code) == 0) {
                        MemberResults[cnt] = Members[i];
                        cnt++;
                    }
                }

                return MemberResults;
            } catch (Exception exc) {
                ErrorLogger.LogError(exc);
                return null;
            }
        }

        // user member record on disk
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MemberEntry {
            /// <summary>
            /// Sequential layout with Pack = 1 places fields in declaration order without padding,
            /// so field order and array sizes fix the format of the user member file read by
            /// LoadAllRecords.
            /// </summary>
            public char Exchange;
            public char ExchangeType;
            public int Number;
            public byte NameLength;
            /// <summary>
            /// Name always takes 50 elements on disk; NameLength says how many are in use.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public char[] Name;
            public byte Type;
            /// <summary>
            /// Code is the number that LoadAllRecords turns into the "U" group code.
            /// </summary>
            public ushort Code;
        }

        // exchange table entry
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ExchangeEntry {
            /// <summary>
            /// Filled from ExchangeTable by LoadExchangeTable rather than read from a file; Code
            /// holds the name and CodeLength its used length.
            /// </summary>
            public char Exchange;
            public char ExchangeType;
            public byte CodeLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public char[] Code;
        }

        // user group record on disk
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct GroupEntry {
            /// <summary>
            /// Packed user group record read by LoadAllRecords; Code is the number behind the "U"
            /// code and Name is taken over as the group name.
            /// </summary>
            public byte Type;
            public ushort Code;
            public byte NameLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
            public char[] Name;
        }
    }
}
