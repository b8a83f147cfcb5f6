/*
 * Sets up the About dialog's texts. The title and OK button text come from the language resource
 * named by DriverForm.AllLanguageSetting, with English as the fallback. The product, version and
 * build labels are fixed strings, and the company label shows DriverForm.firmwareValue.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class About_Dlg : Form
    {
        private CultureInfo culture;

        public About_Dlg()
        {
            InitializeComponent();
            culture = CultureInfo.CurrentCulture;
            // Runs after InitializeComponent because it overwrites the labels the designer
            // creates.
            adjustCulture();
        }

        private void adjustCulture()
        {
            string resourceName = DriverForm.AllLanguageSetting;
            ResourceManager resources = new ResourceManager(resourceName, typeof(DriverForm).Assembly);
            try
            {
                this.Text = resources.GetString("Menu_About").ToString();
                Label_SoftwareName.Text = "Touch Driver";
                Label_Version.Text = "Version :SP12T";
                Label_Date.Text = "Build Date: 2014-10-27  9 pointT";
                Label_Company.Text = DriverForm.firmwareValue;
                btn_OK.Text = resources.GetString("btnOK").ToString();
            }
            catch
            {
                // Any exception in the try block lands here, such as a missing resource set, or a
                // missing key whose null GetString result fails on ToString. The same steps then
                // repeat with the English base name, and nothing catches a failure here.
                resources = new ResourceManager("ObdaNor.Res.LangStr.en", typeof(DriverForm).Assembly);
                this.Text = resources.GetString("Menu_About").ToString();
                Label_SoftwareName.Text = "Touch Driver";
                Label_Version.Text = "Version :SP12T";
                Label_Date.Text = "Build Date: 2014-10-27  9 pointT";
                Label_Company.Text = DriverForm.firmwareValue;
                btn_OK.Text = resources.GetString("btnOK").ToString();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Called when the OK button is clicked, which closes the dialog.
            Close();
        }

        private void About_Dlg_Load(object sender, EventArgs e)
        {
        }
    }
}
