/*
 * Shrinks the designer's flag grid into a compact layout: the constructor builds the controls,
 * then the Load handler overwrites the window, panel and every flag's size and position, placing
 * each flag in a 195-by-50 cell of a two-column grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaNor
{
    public partial class LangsForm : Form
    {
        public LangsForm()
        {
            // Creates the controls with the designer's layout, which the Load handler later
            // replaces.
            InitializeComponent();
        }

        /// <summary>
        /// Row n lies at y = 50 * n, with columns at x = 0 and 195; LangPort sits alone in row 8,
        /// so nine rows give the panel's height of 450.
        /// </summary>
        private void LangsForm_Load(object sender, EventArgs e)
        {
            // The borderless window is 2 pixels larger than the white panel placed at (1, 1),
            // which leaves a 1-pixel gray frame on each side.
            this.Size = new Size(392, 452);
            panelLang.Size = new Size(390, 450);
            panelLang.Location = new Point(1, 1);
            LangENG.Size = new Size(195, 50);
            LangENG.Location = new Point(0, 0);
            LangJap.Size = new Size(195, 50);
            LangJap.Location = new Point(195, 0);
            LangGerman.Size = new Size(195, 50);
            LangGerman.Location = new Point(0, 50);
            LangTC.Size = new Size(195, 50);
            LangTC.Location = new Point(195, 50);
            LangFrench.Size = new Size(195, 50);
            LangFrench.Location = new Point(0, 100);
            LangSC.Size = new Size(195, 50);
            LangSC.Location = new Point(195, 100);
            LangItali.Size = new Size(195, 50);
            LangItali.Location = new Point(0, 150);
            LangKO.Size = new Size(195, 50);
            LangKO.Location = new Point(195, 150);
            LangSpanish.Size = new Size(195, 50);
            LangSpanish.Location = new Point(0, 200);
            LangRU.Size = new Size(195, 50);
            LangRU.Location = new Point(195, 200);
            LangPolish.Size = new Size(195, 50);
            LangPolish.Location = new Point(0, 250);
            LangAR.Size = new Size(195, 50);
            LangAR.Location = new Point(195, 250);
            Langswidish.Size = new Size(195, 50);
            Langswidish.Location = new Point(0, 300);
            LangNO.Size = new Size(195, 50);
            LangNO.Location = new Point(195, 300);
            LangDutch.Size = new Size(195, 50);
            LangDutch.Location = new Point(0, 350);
            LangTR.Size = new Size(195, 50);
            LangTR.Location = new Point(195, 350);
            LangPort.Size = new Size(195, 50);
            LangPort.Location = new Point(0, 400);
        }
    }
}
