/*
 * Builds and shows three modal pop-up dialogs entirely in code, through static methods that need
 * no MainForm instance and share no state. Each call creates a fresh borderless form with labels
 * and buttons, takes its images from the project resources, and picks the fonts from a language
 * index. It then widens the form to fit the prompt and blocks in ShowDialog until a button closes
 * it. The clicked button's DialogResult is what the method returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsUI
{
    // The driver's panel: DriverForm (field NewUI) shows it, sets its texts and images and
    // handles its controls' events (DriverForm.InitialNewUI). It also holds the driver's
    // message boxes.
    public partial class MainForm : Form
    {
        /// <summary>
        /// InitializeComponent comes from the designer half of this partial class and builds the
        /// form's own controls, so it must run before any code uses them.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the warning-icon dialog and returns OK or Cancel according to which button closed
        /// it. The title goes to the form text (hidden by the borderless style), promptText to the
        /// label, and OKText and CancelText to the buttons. OKCancel decides whether the Cancel
        /// button is placed on the form, and Langindex picks the fonts.
        /// </summary>
        public static DialogResult UserResetBoxFail(string title, string promptText, string OKText, string CancelText, bool OKCancel, int Langindex)
        {
            Form form = new Form();
            Label label = new Label();
            PictureBox pb = new PictureBox();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            // The Arial 11 font here is only a starting value: the Langindex branch below replaces
            // it on the label and both buttons.
            System.Drawing.FontFamily f = new System.Drawing.FontFamily("Arial");
            System.Drawing.Font fon = new System.Drawing.Font(f, 11);
            String EngFontName = "Arial";
            String CtChFontName = "新細明體";

            form.Text = title;
            label.Text = promptText;
            label.BackColor = Color.Transparent;
            pb.Image = FENTANEX.Properties.Resources.icon_popup_warning;           
            pb.BackColor = Color.Transparent;
            pb.SetBounds(30, 30, 50, 44);
            buttonOk.Text = OKText;
            buttonCancel.Text = CancelText;
            buttonOk.Font = fon;
            buttonCancel.Font = fon;
            buttonOk.Image = FENTANEX.Properties.Resources.btn_ok_p;
            buttonCancel.Image = FENTANEX.Properties.Resources.btn_cancel_n;
            // Clicking a button that carries a DialogResult sets the form's DialogResult, which
            // ends the modal loop, and ShowDialog returns that value.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(90, 40, 372, 13);
            label.Font = fon;
            // Langindex 5 selects the CtChFontName font at 11 points; any other value, including
            // negatives, selects Arial at 10 points.
            if (Langindex != 5)
            {
                label.Font = new System.Drawing.Font(EngFontName, 10);
                buttonOk.Font = new System.Drawing.Font(EngFontName, 10);
                buttonCancel.Font = new System.Drawing.Font(EngFontName, 10);
            }
            else
            {
                label.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonOk.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonCancel.Font = new System.Drawing.Font(CtChFontName, 11);
            }


             // On the default 398-pixel width, OK spans x 200–272 and Cancel spans 289–361,
             // leaving a 37-pixel right margin.
             buttonOk.SetBounds(200, 100, 72, 30);
             buttonCancel.SetBounds(289, 100, 72, 30);
             label.AutoSize = true;
             // The buttons are anchored bottom-right and added to the form before it is widened,
             // so they move with the right edge. For example, a width of 530 shifts both buttons
             // 132 pixels right, putting OK at x 332. The label keeps its default top-left anchor.
             buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
             buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; 
            form.ClientSize = new Size(398, 156); 
            if (OKCancel == true)
            {
                form.Controls.AddRange(new Control[] { label, pb, buttonOk, buttonCancel });
            }
            else
            {
                form.Controls.AddRange(new Control[] { label, pb ,buttonOk});               
            }
             // The width is the label's right edge plus a 10-pixel margin, but never less than
             // 398. For example, a label starting at x 90 and 300 pixels wide gives Right 390, so
             // 400 is used.
             form.ClientSize = new Size(Math.Max(398, label.Right + 10), form.ClientSize.Height);
             // Without a border or control box, the stretched background image forms the visible
             // frame, and the buttons are the only way to close the dialog with the mouse.
             form.FormBorderStyle = FormBorderStyle.None;
             form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;            
             form.BackgroundImageLayout = ImageLayout.Stretch;
             form.StartPosition = FormStartPosition.CenterScreen;
             form.MinimizeBox = false;
             form.MaximizeBox = false;
             form.AcceptButton = buttonOk;
             form.CancelButton = buttonCancel;
             form.ControlBox = false;
             form.TopMost = true;
             form.ShowInTaskbar = false;             
             DialogResult dialogResult = form.ShowDialog();
             return dialogResult;
        }

        //user reset Ok     2016/06/17
        public static DialogResult UserResetBoxOK(string title, string promptText, string OKText, string CancelText, bool OKCancel, int Langindex)
        {
            // This builds the same layout as UserResetBoxFail and returns the same way; only the
            // icon image differs.
            Form form = new Form();
            Label label = new Label();
            PictureBox pb = new PictureBox();
            TextBox textBox = new TextBox();
            Button buttonOk = new Button();
            Button buttonCancel = new Button();
            System.Drawing.FontFamily f = new System.Drawing.FontFamily("Arial");
            System.Drawing.Font fon = new System.Drawing.Font(f, 11);
            String EngFontName = "Arial";
            String CtChFontName = "新細明體";

            form.Text = title;
            label.Text = promptText;
            label.BackColor = Color.Transparent;
            pb.Image = FENTANEX.Properties.Resources.ins_ico_done;      
            pb.BackColor = Color.Transparent;
            pb.SetBounds(30, 30, 50, 44);
            buttonOk.Text = OKText;
            buttonCancel.Text = CancelText;
            buttonOk.Font = fon;
            buttonCancel.Font = fon;
            buttonOk.Image = FENTANEX.Properties.Resources.btn_ok_p;
            buttonCancel.Image = FENTANEX.Properties.Resources.btn_cancel_n;
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            label.SetBounds(90, 40, 372, 13);
            label.Font = fon;
            if (Langindex != 5)
            {
                label.Font = new System.Drawing.Font(EngFontName, 10);
                buttonOk.Font = new System.Drawing.Font(EngFontName, 10);
                buttonCancel.Font = new System.Drawing.Font(EngFontName, 10);
            }
            else
            {
                label.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonOk.Font = new System.Drawing.Font(CtChFontName, 11);
                buttonCancel.Font = new System.Drawing.Font(CtChFontName, 11);
            }


            buttonOk.SetBounds(200, 100, 72, 30);
            buttonCancel.SetBounds(289, 100, 72, 30);
            label.AutoSize = true;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(398, 156);
            if (OKCancel == true)
            {
                form.Controls.AddRange(new Control[] { label, pb, buttonOk, buttonCancel });
            }
            else
            {
                form.Controls.AddRange(new Control[] { label, pb, buttonOk });
            }
            form.ClientSize = new Size(Math.Max(398, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.BackgroundImageLayout = ImageLayout.Stretch;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            form.ControlBox = false;
            form.TopMost = true;
            form.ShowInTaskbar = false;
            DialogResult dialogResult = form.ShowDialog();
            return dialogResult;
        }

        /// <summary>
        /// Shows a one-button information dialog that returns OK when closed by its button or by
        /// Enter. It places title plus " :" on a row at y 25 and promptText below it at y 55, on
        /// the same 398 × 156 base size as the reset boxes.
        /// </summary>
        public static DialogResult UserAboutBox(string title, string promptText, string OKText, int Langindex)
        {
            Form form = new Form();
            Label label = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            TextBox box = new TextBox();
            Button button = new Button();
            FontFamily family = new FontFamily("Arial");
            Font font = new Font(family, 10f);
            string str = "Arial";
            string str2 = "新細明體";
            // Only label2, label3 and the button follow Langindex. label and label4 keep the Arial
            // 10 font assigned further down.
            if (Langindex != 5)
            {
                label2.Font = new Font(str, 10f);
                label3.Font = new Font(str, 10f);
                button.Font = new Font(str, 10f);
            }
            else
            {
                label2.Font = new Font(str2, 11f);
                label3.Font = new Font(str2, 11f);
                button.Font = new Font(str2, 11f);
            }
            label2.AutoSize = true;
            label3.AutoSize = true;
            label4.AutoSize = true;
            label2.Text = promptText;
            label2.BackColor = Color.Transparent;
            label2.SetBounds(40, 0x37, 0x174, 13);
            int y = 0x19;
            label.AutoSize = true;
            label.Text = "";
            label.BackColor = Color.Transparent;
            label.SetBounds(120, y, 0x174, 13);
            label.Font = font;
            label4.Text = "2016-4-27";
            label4.BackColor = Color.Transparent;
            label4.SetBounds(180, y, 0x174, 13);
            label4.Font = font;
            label4.Visible = false;
            label3.Text = title + " :";
            label3.BackColor = Color.Transparent;
            label3.SetBounds(40, y, 0x174, 13);
            button.Text = OKText;
            button.ForeColor = Color.Black;
            // An alpha of 0 makes the button's own back colour fully transparent, so only its
            // resource image and text are drawn over the form background.
            button.BackColor = Color.FromArgb(0, 0xff, 0xff, 0xff);
            button.Image = FENTANEX.Properties.Resources.btn_ok_p;
            button.DialogResult = DialogResult.OK;
            // 0x121 and 0x48 give the same x 289 and 72-pixel width as the reset boxes' Cancel
            // button, so the single button sits where Cancel would.
            button.SetBounds(0x121, 100, 0x48, 30);
            button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            form.ClientSize = new Size(0x18e, 0x9c);
            form.Controls.AddRange(new Control[] { label, label4, label2, label3, button });
            // The width follows the prompt label the same way as in the reset boxes: label2.Right
            // plus 10, with 0x18e (398) as the minimum.
            form.ClientSize = new Size(Math.Max(0x18e, label2.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.None;
            // BackgroundImageLayout is not set here, so the image uses the default layout instead
            // of being stretched as in the reset boxes.
            form.BackgroundImage = FENTANEX.Properties.Resources.win_popup_warning_1;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = button;
            form.ControlBox = false;
            form.KeyPreview = true;
            // With KeyPreview on, every key release in this dialog reaches form_KeyUp before the
            // focused control handles it.
            form.KeyUp += new KeyEventHandler(MainForm.form_KeyUp);
            return form.ShowDialog();
        }

        /// <summary>
        /// This is called only from the about box's KeyUp subscription. Its body takes no action,
        /// so key releases change neither the dialog nor its result.
        /// </summary>
        private static void form_KeyUp(object sender, KeyEventArgs e)
        {

        }
    }
}
