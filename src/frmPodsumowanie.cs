/*
 * A modal summary dialog: the constructor fills a rich text box with the given lines, OK closes
 * the dialog with DialogResult.OK, and the save button writes the box to an RTF file the user
 * picks.
 */
using System;
using System.Windows.Forms;

namespace ImporterZdjec
{
    public class frmPodsumowanie : Form
    {
        private System.ComponentModel.IContainer components;
        private SaveFileDialog mySaveFileDialog;
        private RichTextBox txtBox;
        private Button cmdSave;
        private Button cmdOk;

        public frmPodsumowanie(string[] lines)
        {
            this.InitializeComponent();
            this.txtBox.Lines = lines;
        }

        private void CmdSaveClick(object sender, EventArgs e)
        {
            // If the user cancels the file dialog, nothing is written.
            if (this.mySaveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;

            // SaveFile with only a path writes in RTF format, which matches the dialog's filter.
            this.txtBox.SaveFile(this.mySaveFileDialog.FileName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPodsumowanie));
            this.cmdOk = new Button();
            this.cmdSave = new Button();
            this.txtBox = new RichTextBox();
            this.mySaveFileDialog = new SaveFileDialog();
            this.SuspendLayout();
            this.cmdOk.DialogResult = DialogResult.OK;
            this.cmdOk.Location = new System.Drawing.Point(626, 220);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(94, 28);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdSave.Location = new System.Drawing.Point(12, 220);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(94, 27);
            this.cmdSave.TabIndex = 2;
            this.cmdSave.Text = "Zapisz do pliku";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new EventHandler(this.CmdSaveClick);
            this.txtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)238);
            this.txtBox.Location = new System.Drawing.Point(12, 12);
            this.txtBox.Name = "txtBox";
            this.txtBox.Size = new System.Drawing.Size(708, 202);
            this.txtBox.TabIndex = 3;
            this.txtBox.Text = "";
            this.mySaveFileDialog.CreatePrompt = true;
            this.mySaveFileDialog.DefaultExt = "rtf";
            this.mySaveFileDialog.Filter = "RTF files|*.rtf";
            this.mySaveFileDialog.Title = "Podaj plik do zapisania podsumowania";
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 256);
            this.Controls.Add(this.txtBox);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPodsumowanie";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Importer zdjęć - podsumowanie";
            this.ResumeLayout(false);
        }
    }
}
