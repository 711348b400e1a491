namespace ColorPickerUi
{
    using System;
    using System.Windows.Forms;

    // Detail page of the study dialog; ColorPickerForm only creates it.
    class StudyDetailsView : System.Windows.Forms.UserControl
    {
        private ColorPickerForm colorPicker;

        public StudyDetailsView(ColorPickerForm owner)
        {
            colorPicker = owner;
            this.Name = "StudyDetailsView";
        }
    }
}
