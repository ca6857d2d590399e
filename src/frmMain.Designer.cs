namespace ImporterZdjec
{
  partial class frmMain
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ProgressBar myProgressBar;
    private System.Windows.Forms.Panel panelWait;
    private System.Windows.Forms.FolderBrowserDialog myFolderBrowserDialog;
    private System.Windows.Forms.Button cmdFolder;
    private System.Windows.Forms.Button cmdImport;
    private System.Windows.Forms.TextBox txtKatalog;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label lWait;
    private System.Windows.Forms.Button cmdEksport;
    private System.Windows.Forms.CheckBox checkSklepInternetowy;
    private System.Windows.Forms.CheckBox checkSerwisAukcyjny;
    private System.Windows.Forms.CheckBox checkSprzedazMobilna;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this.myFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.panelWait = new System.Windows.Forms.Panel();
      this.lWait = new System.Windows.Forms.Label();
      this.myProgressBar = new System.Windows.Forms.ProgressBar();
      this.txtKatalog = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.cmdFolder = new System.Windows.Forms.Button();
      this.cmdImport = new System.Windows.Forms.Button();
      this.cmdEksport = new System.Windows.Forms.Button();
      this.checkSklepInternetowy = new System.Windows.Forms.CheckBox();
      this.checkSerwisAukcyjny = new System.Windows.Forms.CheckBox();
      this.checkSprzedazMobilna = new System.Windows.Forms.CheckBox();
      this.panelWait.SuspendLayout();
      this.SuspendLayout();
      
      // myFolderBrowserDialog
      this.myFolderBrowserDialog.Description = "Wskaż katalog ze zdjęciami do zaimportowania";
      this.myFolderBrowserDialog.ShowNewFolderButton = false;
      
      // panelWait
      this.panelWait.Controls.Add(this.myProgressBar);
      this.panelWait.Controls.Add(this.lWait);
      this.panelWait.Location = new System.Drawing.Point(187, 49);
      this.panelWait.Name = "panelWait";
      this.panelWait.Size = new System.Drawing.Size(291, 54);
      this.panelWait.TabIndex = 9;
      this.panelWait.Visible = false;
      
      // lWait
      this.lWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lWait.Dock = System.Windows.Forms.DockStyle.Top;
      this.lWait.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.lWait.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.lWait.Location = new System.Drawing.Point(0, 0);
      this.lWait.Name = "lWait";
      this.lWait.Size = new System.Drawing.Size(291, 38);
      this.lWait.TabIndex = 8;
      this.lWait.Text = "Proszę czekać ...";
      this.lWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      
      // myProgressBar
      this.myProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.myProgressBar.Location = new System.Drawing.Point(0, 39);
      this.myProgressBar.Name = "myProgressBar";
      this.myProgressBar.Size = new System.Drawing.Size(291, 15);
      this.myProgressBar.Step = 1;
      this.myProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.myProgressBar.TabIndex = 9;
      
      // txtKatalog
      this.txtKatalog.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtKatalog.Location = new System.Drawing.Point(119, 7);
      this.txtKatalog.Name = "txtKatalog";
      this.txtKatalog.ReadOnly = true;
      this.txtKatalog.Size = new System.Drawing.Size(504, 20);
      this.txtKatalog.TabIndex = 1;
      this.txtKatalog.TabStop = false;
      
      // label2
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(7, 9);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(106, 13);
      this.label2.TabIndex = 5;
      this.label2.Text = "Katalog ze zdjęciami:";
      
      // cmdFolder
      this.cmdFolder.Location = new System.Drawing.Point(628, 7);
      this.cmdFolder.Name = "cmdFolder";
      this.cmdFolder.Size = new System.Drawing.Size(31, 20);
      this.cmdFolder.TabIndex = 0;
      this.cmdFolder.Text = "...";
      this.cmdFolder.UseVisualStyleBackColor = true;
      this.cmdFolder.Click += new System.EventHandler(this.CmdFolderClick);
      
      // cmdImport
      this.cmdImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.cmdImport.Location = new System.Drawing.Point(123, 119);
      this.cmdImport.Name = "cmdImport";
      this.cmdImport.Size = new System.Drawing.Size(166, 28);
      this.cmdImport.TabIndex = 1;
      this.cmdImport.Text = "&Importuj";
      this.cmdImport.UseVisualStyleBackColor = true;
      this.cmdImport.Click += new System.EventHandler(this.CmdImportClick);
      
      // cmdEksport
      this.cmdEksport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.cmdEksport.Location = new System.Drawing.Point(354, 119);
      this.cmdEksport.Name = "cmdEksport";
      this.cmdEksport.Size = new System.Drawing.Size(166, 28);
      this.cmdEksport.TabIndex = 2;
      this.cmdEksport.Text = "&Eksportuj";
      this.cmdEksport.UseVisualStyleBackColor = true;
      this.cmdEksport.Click += new System.EventHandler(this.CmdEksportClick);
      
      // checkSklepInternetowy
      this.checkSklepInternetowy.AutoSize = true;
      this.checkSklepInternetowy.Checked = true;
      this.checkSklepInternetowy.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkSklepInternetowy.Location = new System.Drawing.Point(119, 33);
      this.checkSklepInternetowy.Name = "checkSklepInternetowy";
      this.checkSklepInternetowy.Size = new System.Drawing.Size(182, 17);
      this.checkSklepInternetowy.TabIndex = 10;
      this.checkSklepInternetowy.Text = "Pozycje do sklepu internetowego";
      this.checkSklepInternetowy.UseVisualStyleBackColor = true;
      
      // checkSerwisAukcyjny
      this.checkSerwisAukcyjny.AutoSize = true;
      this.checkSerwisAukcyjny.Location = new System.Drawing.Point(119, 56);
      this.checkSerwisAukcyjny.Name = "checkSerwisAukcyjny";
      this.checkSerwisAukcyjny.Size = new System.Drawing.Size(174, 17);
      this.checkSerwisAukcyjny.TabIndex = 11;
      this.checkSerwisAukcyjny.Text = "Pozycje do serwisu aukcyjnego";
      this.checkSerwisAukcyjny.UseVisualStyleBackColor = true;
      
      // checkSprzedazMobilna
      this.checkSprzedazMobilna.AutoSize = true;
      this.checkSprzedazMobilna.Location = new System.Drawing.Point(119, 79);
      this.checkSprzedazMobilna.Name = "checkSprzedazMobilna";
      this.checkSprzedazMobilna.Size = new System.Drawing.Size(169, 17);
      this.checkSprzedazMobilna.TabIndex = 12;
      this.checkSprzedazMobilna.Text = "Pozycje do sprzedaży mobilnej";
      this.checkSprzedazMobilna.UseVisualStyleBackColor = true;
      
      // frmMain
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(665, 153);
      this.Controls.Add(this.panelWait);
      this.Controls.Add(this.checkSprzedazMobilna);
      this.Controls.Add(this.checkSerwisAukcyjny);
      this.Controls.Add(this.checkSklepInternetowy);
      this.Controls.Add(this.cmdEksport);
      this.Controls.Add(this.cmdFolder);
      this.Controls.Add(this.cmdImport);
      this.Controls.Add(this.txtKatalog);
      this.Controls.Add(this.label2);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmMain";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Importer zdjęć";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMainFormClosed);
      this.Load += new System.EventHandler(this.FrmMainLoad);
      this.panelWait.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
