/*
 * Log window: Load widens it past its designer size, and the clear button empties the text box.
 */
using System;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class FormLOG : Form
    {
        public FormLOG()
        {
            InitializeComponent();
        }

        private void FormLOG_Load(object sender, EventArgs e)
        {
            this.Width = 1024;
            textBoxlog.Width = 1000;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Assigning null empties the box and discards all logged text.
            textBoxlog.Text = null;
        }




    }
}
