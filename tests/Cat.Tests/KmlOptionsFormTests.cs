/*
 * Drives the KML options dialog against the shared registry store. The test seeds four options,
 * checks that the dialog shows them, and changes two. It then confirms that OK writes them back
 * and that Cancel leaves the store as it was. The original values are read first and restored in
 * the finally block, so the store ends as it began.
 */
using System.Windows.Forms;
using LorbeBex;
using LorbeBex.KMLOptionsForm;
using Xunit;
using Registry = LorbeBex.CatRegistry.CatRegistry;

namespace Cat.Tests
{
    public class KmlOptionsFormTests
    {
        /// <summary>
        /// Searches nested containers too and takes the first match; a name that is not found
        /// throws, because the returned array is empty.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void Dialog_LoadsTheSavedOptions_OkSavesThem_CancelKeepsThem()
        {
            Registry registry = Registry.Instance;
            // These are the values before the test, written back in finally even if an assertion
            // fails.
            string dop = string.Empty, width = string.Empty, tag = string.Empty, precision = string.Empty;
            registry.GetKmlDataDOPStatus(ref dop);
            registry.GetKmlLineWidth(ref width);
            registry.GetKmlTagFormat(ref tag);
            registry.GetKmlFilterPrecision(ref precision);
            try
            {
                registry.SetKmlDataDOPStatus("False");
                registry.SetKmlLineWidth("7");
                registry.SetKmlTagFormat("2");
                registry.SetKmlFilterPrecision("20");

                KMLOptionsForm form = new KMLOptionsForm();
                // Show creates and displays the form, raising its Load event, before the controls
                // are checked.
                form.Show();
                Assert.False(Find<CheckBox>(form, "chkDOP").Checked);
                Assert.Equal(7, Find<TrackBar>(form, "tbLineWidth").Value);
                // Tag format "2" appears as the balloon description option.
                Assert.True(Find<RadioButton>(form, "rbBalloonDescTags").Checked);
                Assert.Equal("20", ((ComboBoxItem)Find<ComboBox>(form, "cbFilterPrecision").SelectedItem).Tag);
                Find<CheckBox>(form, "chkDOP").Checked = true;
                Find<TrackBar>(form, "tbLineWidth").Value = 3;
                // Moving the track bar updates the value label at once.
                Assert.Equal("3", Find<Label>(form, "lblLineWidthValue").Text);
                Find<Button>(form, "btnOK").PerformClick();
                // OK saves the options and closes the form, and closing a form shown modelessly
                // disposes it.
                Assert.True(form.IsDisposed);

                string value = string.Empty;
                registry.GetKmlDataDOPStatus(ref value);
                Assert.Equal("True", value);
                registry.GetKmlLineWidth(ref value);
                Assert.Equal("3", value);
                // Tag format and precision were not touched in the dialog, so OK writes them back
                // unchanged.
                registry.GetKmlTagFormat(ref value);
                Assert.Equal("2", value);
                registry.GetKmlFilterPrecision(ref value);
                Assert.Equal("20", value);

                form = new KMLOptionsForm();
                form.Show();
                Assert.True(Find<CheckBox>(form, "chkDOP").Checked);
                Find<CheckBox>(form, "chkDOP").Checked = false;
                // Cancel discards the cleared check box, so the stored DOP status is still True.
                Find<Button>(form, "btnCancel").PerformClick();
                registry.GetKmlDataDOPStatus(ref value);
                Assert.Equal("True", value);
            }
            finally
            {
                registry.SetKmlDataDOPStatus(dop);
                registry.SetKmlLineWidth(width);
                registry.SetKmlTagFormat(tag);
                registry.SetKmlFilterPrecision(precision);
            }
        }
    }
}
