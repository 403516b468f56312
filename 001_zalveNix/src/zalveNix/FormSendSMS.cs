/*
 * Builds a list of text messages for children's guardians and posts them one at a time to a web
 * service, charging 30 won per message against a balance fetched from that service. The
 * constructor reads the user id, the saved sender number and the facility name from
 * zalveNixInformation, fetches the balance, and then fills the class list. Choosing a class loads
 * the children into four parallel combo boxes, and choosing a child rebuilds the DataWindow rows
 * from those combos. The mchk flag on each row decides whether it is counted and sent, and
 * calculWillPay runs again after almost every edit, toggle or rebuild so the cost label stays
 * current. Sending saves the sender number, checks the balance, calls sendText for each row and
 * deducts the cost locally.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.IO;
using System.Net;

namespace zalveNix
{
    public class FormSendSMS : System.Windows.Forms.Form
    {
        private System.Data.OleDb.OleDbConnection oleDbConnection1;
        private System.Data.OleDb.OleDbCommand oleDbCommand1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonSendSMS;
        private System.Windows.Forms.Button buttonAddLine;
        private System.Windows.Forms.Button buttonRecharge;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxFromNumber;
        private System.Windows.Forms.Label labelNowPoint;
        private System.Windows.Forms.Button buttonApplyText;
        private System.Windows.Forms.TextBox textBoxSmsText;
        /// <summary>
        /// DataWindow grid whose rows use the columns mchildname, mparentname, mnumber, mtext and
        /// mchk. A row is counted and sent only when mnumber is non-blank and mchk passes the check
        /// in calculWillPay or buttonSendSMS_Click.
        /// </summary>
        private Sybase.DataWindow.DataWindowControl dw_list;
        private System.Windows.Forms.CheckBox checkBoxName;
        private System.Windows.Forms.CheckBox checkBoxParent;
        /// <summary>
        /// Visible list of child names. Item i lines up with item i of comboBoxChildNo,
        /// comboBoxParent and comboBoxMobile, and item 0 is the all-children entry, so index 0
        /// means every child.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxChild;
        private System.Windows.Forms.ComboBox comboBoxClass;
        private System.Windows.Forms.Button buttonRefresh;
        /// <summary>
        /// Hidden lists that only store data. loadChild fills them alongside comboBoxChild, and
        /// setDwList reads them at the same index.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxChildNo;
        private System.Windows.Forms.ComboBox comboBoxParent;
        private System.Windows.Forms.ComboBox comboBoxMobile;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxSelectAll;
        private System.Windows.Forms.Label labelWillPay;
        /// <summary>
        /// Set from zalveNixInformation.userID in the constructor. The value notRegister marks a
        /// failed lookup and makes getNowPoint return 0 without calling the service.
        /// </summary>
        private string is_id = "";
        /// <summary>
        /// Balance in won as last returned by the service. buttonSendSMS_Click compares it with the
        /// cost of the rows to send and subtracts 30 for each accepted message, and it is not
        /// fetched again after sending.
        /// </summary>
        private int ii_smsPoint = 0;
        /// <summary>
        /// Facility name that is appended as " - name" when checkBoxName is checked, and always by
        /// addList.
        /// </summary>
        private string is_name = "";
        /// <summary>
        /// The 1-based grid row where a mouse press on the mchk column began, or 0 when the press
        /// landed elsewhere; dw_list_MouseUp reads it to toggle a range of rows.
        /// </summary>
        private int ii_dragStartRow = 0;
        private System.ComponentModel.Container components = null;

		public FormSendSMS()
		{
            InitializeComponent();
			string	ls_Temp;
			ls_Temp	= System.Windows.Forms.Application.StartupPath;
            // Runs after InitializeComponent, so the library path built from the startup folder
            // replaces the fixed path set there before the DataWindow object is named again.
            oleDbConnection1.ConnectionString = zalveNix.FormZalveNixMain.is_cs;
			this.dw_list.LibraryList			= ls_Temp + "\\zalvenix.pbl";
			this.dw_list.DataWindowObject = "dw_sendsms";

            // A separate connection serves the three lookups below. Each query binds its
            // positional ? marker to is_password, or to an empty string when that is null.
            OleDbConnection oleDBConnTemp = new OleDbConnection();
			ls_Temp	= System.Windows.Forms.Application.StartupPath;
            oleDBConnTemp.ConnectionString = zalveNix.FormZalveNixMain.is_cs;
            if (oleDBConnTemp.State == ConnectionState.Closed)
                oleDBConnTemp.Open();

            OleDbCommand oleDBCmdTemp;
            string lsSQL;

            //////////////////////////////////////////////////////////////////////////
            lsSQL = " select ";
            lsSQL += "		userID ";
            lsSQL += "	from ";
            lsSQL += "		zalveNixInformation ";
            lsSQL += "	where ";
            lsSQL += "		noteid = ?";
            oleDBCmdTemp = new OleDbCommand(lsSQL, oleDBConnTemp);
            oleDBCmdTemp.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // ExecuteScalar returns null when no row matches, so ToString throws and the catch
                // stores notRegister; a failed query ends the same way.
                this.is_id = oleDBCmdTemp.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                this.is_id = "notRegister";
            }
            oleDBCmdTemp.Dispose();

            //////////////////////////////////////////////////////////////////////////
            lsSQL = " select ";
            lsSQL += "		fromMobile ";
            lsSQL += "	from ";
            lsSQL += "		zalveNixInformation ";
            lsSQL += "	where ";
            lsSQL += "		noteid = ?";
            oleDBCmdTemp = new OleDbCommand(lsSQL, oleDBConnTemp);
            oleDBCmdTemp.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                // Prefills the sender number that the last send saved. If no row matches, the box
                // is left empty.
                this.textBoxFromNumber.Text = oleDBCmdTemp.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                this.textBoxFromNumber.Text = "";
            }
            oleDBCmdTemp.Dispose();

            //////////////////////////////////////////////////////////////////////////
            lsSQL = " select ";
            lsSQL += "		nuseryName ";
            lsSQL += "	from ";
            lsSQL += "		zalveNixInformation ";
            lsSQL += "	where ";
            lsSQL += "		noteid = ?";
            oleDBCmdTemp = new OleDbCommand(lsSQL, oleDBConnTemp);
            oleDBCmdTemp.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            try
            {
                this.is_name = oleDBCmdTemp.ExecuteScalar().ToString();
            }
            catch (Exception e)
            {
                this.is_name = "";
            }
            oleDBCmdTemp.Dispose();

            //////////////////////////////////////////////////////////////////////////
            oleDBConnTemp.Close();

            // Must follow the is_id lookup, because getNowPoint skips the web call when is_id is
            // notRegister.
            this.ii_smsPoint = this.getNowPoint();
            this.labelNowPoint.Text = this.ii_smsPoint.ToString()+" 원";

            // loadClass moves the class selection to its first entry, which through
            // comboBoxClass_SelectedIndexChanged loads the children and then the grid. The rows
            // therefore exist before FormSendSMS_Load computes the cost.
            this.loadClass();
        }

        #region Dispose
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region 디자이너에서 생성한 코드
        /// <summary>
        /// Creates and lays out every control and wires all event handlers. The dw_list library
        /// path set here is replaced in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dw_list = new Sybase.DataWindow.DataWindowControl();
            this.oleDbConnection1 = new System.Data.OleDb.OleDbConnection();
            this.oleDbCommand1 = new System.Data.OleDb.OleDbCommand();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonSendSMS = new System.Windows.Forms.Button();
            this.labelWillPay = new System.Windows.Forms.Label();
            this.buttonAddLine = new System.Windows.Forms.Button();
            this.buttonRecharge = new System.Windows.Forms.Button();
            this.labelNowPoint = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxMobile = new System.Windows.Forms.ComboBox();
            this.checkBoxParent = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxFromNumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxChildNo = new System.Windows.Forms.ComboBox();
            this.comboBoxClass = new System.Windows.Forms.ComboBox();
            this.textBoxSmsText = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.comboBoxParent = new System.Windows.Forms.ComboBox();
            this.comboBoxChild = new System.Windows.Forms.ComboBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonApplyText = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxSelectAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dw_list
            // 
            this.dw_list.DataWindowObject = "dw_sendsms";
            this.dw_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dw_list.LibraryList = "D:\\Project\\" + zalveNix.FormZalveNixMain.is_ezTitle + "\\code\\zalveNix\\bin\\Debug\\zalvenix.pbl";
            this.dw_list.Location = new System.Drawing.Point(0, 0);
            this.dw_list.Name = "dw_list";
            this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
            this.dw_list.Size = new System.Drawing.Size(882, 358);
            this.dw_list.TabIndex = 0;
            this.dw_list.Text = "dataWindowControl1";
            this.dw_list.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseDown);
            this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
            this.dw_list.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dw_list_MouseUp);
            this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.checkBoxSelectAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(882, 166);
            this.panel1.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonSendSMS);
            this.groupBox2.Controls.Add(this.labelWillPay);
            this.groupBox2.Controls.Add(this.buttonAddLine);
            this.groupBox2.Controls.Add(this.buttonRecharge);
            this.groupBox2.Controls.Add(this.labelNowPoint);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(606, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(264, 112);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = " 전송 설정";
            // 
            // buttonSendSMS
            // 
            this.buttonSendSMS.BackColor = System.Drawing.Color.LightCoral;
            this.buttonSendSMS.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonSendSMS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSendSMS.ForeColor = System.Drawing.Color.White;
            this.buttonSendSMS.Location = new System.Drawing.Point(162, 47);
            this.buttonSendSMS.Name = "buttonSendSMS";
            this.buttonSendSMS.Size = new System.Drawing.Size(85, 50);
            this.buttonSendSMS.TabIndex = 5;
            this.buttonSendSMS.Text = "문자 전송";
            this.buttonSendSMS.Click += new System.EventHandler(this.buttonSendSMS_Click);
            // 
            // labelWillPay
            // 
            this.labelWillPay.Location = new System.Drawing.Point(10, 49);
            this.labelWillPay.Name = "labelWillPay";
            this.labelWillPay.Size = new System.Drawing.Size(160, 17);
            this.labelWillPay.TabIndex = 11;
            this.labelWillPay.Text = "전송 : 100 건 (000,000 원)";
            // 
            // buttonAddLine
            // 
            this.buttonAddLine.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonAddLine.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAddLine.Location = new System.Drawing.Point(12, 74);
            this.buttonAddLine.Name = "buttonAddLine";
            this.buttonAddLine.Size = new System.Drawing.Size(146, 23);
            this.buttonAddLine.TabIndex = 6;
            this.buttonAddLine.Text = "줄 추가";
            this.buttonAddLine.Click += new System.EventHandler(this.buttonAddLine_Click);
            // 
            // buttonRecharge
            // 
            this.buttonRecharge.BackColor = System.Drawing.Color.LightCoral;
            this.buttonRecharge.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRecharge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecharge.ForeColor = System.Drawing.Color.White;
            this.buttonRecharge.Location = new System.Drawing.Point(162, 19);
            this.buttonRecharge.Name = "buttonRecharge";
            this.buttonRecharge.Size = new System.Drawing.Size(85, 23);
            this.buttonRecharge.TabIndex = 9;
            this.buttonRecharge.Text = "문자 충전";
            this.buttonRecharge.Click += new System.EventHandler(this.buttonRecharge_Click);
            // 
            // labelNowPoint
            // 
            this.labelNowPoint.Location = new System.Drawing.Point(76, 25);
            this.labelNowPoint.Name = "labelNowPoint";
            this.labelNowPoint.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(10, 25);
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            this.label4.Text = "충전 금액 :";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBoxMobile);
            this.groupBox1.Controls.Add(this.checkBoxParent);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBoxFromNumber);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.comboBoxChildNo);
            this.groupBox1.Controls.Add(this.comboBoxClass);
            this.groupBox1.Controls.Add(this.textBoxSmsText);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.checkBoxName);
            this.groupBox1.Controls.Add(this.comboBoxParent);
            this.groupBox1.Controls.Add(this.comboBoxChild);
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Controls.Add(this.buttonApplyText);
            this.groupBox1.Location = new System.Drawing.Point(12, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(586, 112);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " 문자 설정";
            // 
            // comboBoxMobile
            // 
            this.comboBoxMobile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMobile.Location = new System.Drawing.Point(414, 38);
            this.comboBoxMobile.Name = "comboBoxMobile";
            this.comboBoxMobile.Size = new System.Drawing.Size(99, 20);
            this.comboBoxMobile.TabIndex = 20;
            this.comboBoxMobile.Visible = false;
            // 
            // checkBoxParent
            // 
            this.checkBoxParent.Checked = true;
            this.checkBoxParent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxParent.Location = new System.Drawing.Point(83, 47);
            this.checkBoxParent.Name = "checkBoxParent";
            this.checkBoxParent.Size = new System.Drawing.Size(181, 24);
            this.checkBoxParent.TabIndex = 3;
            this.checkBoxParent.Text = "'아동이름의 보호자님,' 출력";
            this.checkBoxParent.CheckedChanged += new System.EventHandler(this.checkBoxParent_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 16);
            this.label3.TabIndex = 4;
            this.label3.Text = "문자 설정 :";
            // 
            // textBoxFromNumber
            // 
            this.textBoxFromNumber.Location = new System.Drawing.Point(453, 23);
            this.textBoxFromNumber.MaxLength = 80;
            this.textBoxFromNumber.Name = "textBoxFromNumber";
            this.textBoxFromNumber.Size = new System.Drawing.Size(120, 21);
            this.textBoxFromNumber.TabIndex = 16;
            this.textBoxFromNumber.Text = "";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(385, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(67, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "발신번호 :";
            // 
            // comboBoxChildNo
            // 
            this.comboBoxChildNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChildNo.Location = new System.Drawing.Point(457, 24);
            this.comboBoxChildNo.Name = "comboBoxChildNo";
            this.comboBoxChildNo.Size = new System.Drawing.Size(99, 20);
            this.comboBoxChildNo.TabIndex = 18;
            this.comboBoxChildNo.Visible = false;
            // 
            // comboBoxClass
            // 
            this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClass.Location = new System.Drawing.Point(42, 21);
            this.comboBoxClass.Name = "comboBoxClass";
            this.comboBoxClass.Size = new System.Drawing.Size(95, 20);
            this.comboBoxClass.TabIndex = 10;
            this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxClass_SelectedIndexChanged);
            // 
            // textBoxSmsText
            // 
            this.textBoxSmsText.Location = new System.Drawing.Point(84, 78);
            this.textBoxSmsText.MaxLength = 80;
            this.textBoxSmsText.Name = "textBoxSmsText";
            this.textBoxSmsText.Size = new System.Drawing.Size(391, 21);
            this.textBoxSmsText.TabIndex = 13;
            this.textBoxSmsText.Text = "어린이집에서 알려드립니다.";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(145, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "아동 :";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "반 :";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 81);
            this.label6.Name = "label6";
            this.label6.TabIndex = 12;
            this.label6.Text = "전송 내용 :";
            // 
            // checkBoxName
            // 
            this.checkBoxName.Checked = true;
            this.checkBoxName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxName.Location = new System.Drawing.Point(278, 47);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(133, 24);
            this.checkBoxName.TabIndex = 2;
            this.checkBoxName.Text = "어린이집 이름 출력";
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.checkBoxName_CheckedChanged);
            // 
            // comboBoxParent
            // 
            this.comboBoxParent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParent.Location = new System.Drawing.Point(479, 27);
            this.comboBoxParent.Name = "comboBoxParent";
            this.comboBoxParent.Size = new System.Drawing.Size(99, 20);
            this.comboBoxParent.TabIndex = 19;
            this.comboBoxParent.Visible = false;
            // 
            // comboBoxChild
            // 
            this.comboBoxChild.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChild.Location = new System.Drawing.Point(189, 21);
            this.comboBoxChild.Name = "comboBoxChild";
            this.comboBoxChild.Size = new System.Drawing.Size(99, 20);
            this.comboBoxChild.TabIndex = 11;
            this.comboBoxChild.SelectedIndexChanged += new System.EventHandler(this.comboBoxChild_SelectedIndexChanged);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.BackColor = System.Drawing.Color.AliceBlue;
            this.buttonRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRefresh.Location = new System.Drawing.Point(294, 19);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(74, 23);
            this.buttonRefresh.TabIndex = 17;
            this.buttonRefresh.Text = "새로 고침";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonApplyText
            // 
            this.buttonApplyText.BackColor = System.Drawing.Color.Gainsboro;
            this.buttonApplyText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonApplyText.Location = new System.Drawing.Point(478, 77);
            this.buttonApplyText.Name = "buttonApplyText";
            this.buttonApplyText.Size = new System.Drawing.Size(95, 23);
            this.buttonApplyText.TabIndex = 14;
            this.buttonApplyText.Text = "재설정";
            this.buttonApplyText.Click += new System.EventHandler(this.buttonApplyText_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Silver;
            this.label5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label5.Location = new System.Drawing.Point(11, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(763, 23);
            this.label5.TabIndex = 21;
            this.label5.Text = "아동 정보에 등록된 보호자의 휴대 전화 번호를 가져와서 일괄적으로 문자를 전송하실 수 있습니다.";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxSelectAll
            // 
            this.checkBoxSelectAll.Location = new System.Drawing.Point(781, 137);
            this.checkBoxSelectAll.Name = "checkBoxSelectAll";
            this.checkBoxSelectAll.Size = new System.Drawing.Size(79, 24);
            this.checkBoxSelectAll.TabIndex = 21;
            this.checkBoxSelectAll.Text = "모두 선택";
            this.checkBoxSelectAll.CheckedChanged += new System.EventHandler(this.checkBoxSelectAll_CheckedChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dw_list);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 166);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(882, 358);
            this.panel2.TabIndex = 2;
            // 
            // FormSendSMS
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(882, 524);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FormSendSMS";
            this.Text = "보호자에게 문자 보내기";
            this.Load += new System.EventHandler(this.FormSendSMS_Load);
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Opens the recharge form modally. labelNowPoint and ii_smsPoint keep their previous
        /// values after it closes.
        /// </summary>
        private void buttonRecharge_Click(object sender, System.EventArgs e)
        {
            FormRechargeSMS	lform_recharge = new FormRechargeSMS();
            lform_recharge.ShowDialog();		
        }

        /// <summary>
        /// Runs after the constructor has filled the grid, so the cost label starts out matching
        /// the rows as built.
        /// </summary>
        private void FormSendSMS_Load(object sender, System.EventArgs e)
        {
            this.calculWillPay();
        }

        // 반 셋팅
        private void loadClass()
        {
            // Fills comboBoxClass with a fixed all-classes entry at index 0, followed by every
            // class name for the current noteid. The table name is built from is_postfix, so each
            // postfix reads a different class table.
            string					ls_sql="";
            if(this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }
            // 현재 등록된 반 이름을 읽어와서 콤보박스에 넣어준다.
            ls_sql =	" select ";
            ls_sql +=	"		className ";
            ls_sql +=	"	from ";
            ls_sql +=	"		classTable"+zalveNix.FormZalveNixMain.is_postfix+" ";
            ls_sql +=	"	where ";
            ls_sql +=	"		noteid = ?";
            this.oleDbCommand1	= new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");

            OleDbDataReader	loleDR;
            loleDR = this.oleDbCommand1.ExecuteReader();
            this.comboBoxClass.Items.Clear();
            this.comboBoxClass.Items.Add("전체반");
            while (loleDR.Read())
            {
                this.comboBoxClass.Items.Add(loleDR.GetString(0));
            }
            loleDR.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();	
            // Setting index 0 leads to loadChild through the SelectedIndexChanged handler. It is
            // done only after the reader and connection are closed, because loadChild reuses the
            // same oleDbConnection1 and oleDbCommand1 fields.
            this.comboBoxClass.SelectedIndex = 0;

        }

        /// <summary>
        /// Asks the web service for the current balance and returns it as an int. An unregistered
        /// id returns 0 without a request, and any network failure, empty reply or non-numeric
        /// reply also gives 0.
        /// </summary>
        private int getNowPoint()
        {
            if (this.is_id == "notRegister")
                return 0;

            WebResponse	lwr_response = null;
            const string Targeturl = "http://www.notehost.example/ZalveNix/getNowPointByEW.php";

            string as_response="";

            // The form body has a single id field. encodeFormValue percent-escapes the value, so
            // it holds no raw '=' or '&'.
            string ls_prepros = "id="+encodeFormValue(zalveNix.FormZalveNixMain.is_password);

            try
            {
                //Http Request객체 생성( WebRequest와 HttpWebRequest에서 WebRequest개체를 얻은 후 객체를 캐스팅)
                WebRequest webReq = WebRequest.Create(Targeturl);
                webReq.Method	= "POST"; //방식선택 (Get/Post)
                webReq.ContentType =  "application/x-www-form-urlencoded"; 

                //Post parameter Encoding
                StringBuilder postdata = new StringBuilder();
                if(null != ls_prepros)
                {
                    int index = 0;
                    // Copies the text one segment at a time around each '?', '=' or '&' and
                    // appends the delimiter too, so postdata ends up equal to ls_prepros. For
                    // id=ab%20c the pieces are id, = and ab%20c.
                    while (index < ls_prepros.Length)
                    {
                        //parameter에서 ? 나 & 또는 = 위치를 찾음
                        int ichEqualNotation = ls_prepros.IndexOfAny(new char[] { '?', '=', '&' }, index);
                        if (-1 == ichEqualNotation)
                        {
                            postdata.Append(ls_prepros.Substring(index, ls_prepros.Length - index));
                            break;
                        }
                        postdata.Append(ls_prepros.Substring(index, ichEqualNotation - index));
                        postdata.Append(ls_prepros.Substring(ichEqualNotation, 1));
                        index = ichEqualNotation + 1;
                    }

                    // The body is encoded with the system default code page. ContentLength is set
                    // from that byte count before the request stream is opened.
                    byte[] bytes = Encoding.Default.GetBytes(postdata.ToString());
                    webReq.ContentLength =	bytes.Length;
                    Stream os = webReq.GetRequestStream();
                    os.Write(bytes, 0, bytes.Length);
                    os.Close();

                }  
                else webReq.ContentLength = 0;

                lwr_response = webReq.GetResponse();
                Stream s = lwr_response.GetResponseStream();

                Encoding encode = System.Text.Encoding.Default;
                StreamReader sr = new StreamReader(s, encode);

                char[] Buffer = new char[256];
                // Only one Read of up to 256 characters is made, and the loop body always breaks.
                // A longer reply is therefore cut to whatever that first read returned, then
                // trimmed.
                int Br = sr.Read(Buffer, 0, 256);

                while(Br > 0)
                {
                    //Buffer배열을 Br길이만큼 string 처리
                    string str = new String(Buffer, 0, Br);
                    as_response = str.Trim();
                    break;
                }                
            }
            catch(Exception myException)
            {
            }
            finally
            {
                if(null != lwr_response) lwr_response.Close();
            }

            // An empty reply becomes 0, including one left empty by the swallowed exception above.
            // A reply of 1500 parses to 1500, and anything non-numeric falls to 0 in the catch
            // below.
            if(as_response.Trim() == "") as_response = "0";

            int li_js =0;
            try
            {
                li_js = System.Convert.ToInt32(as_response);
            }
            catch (Exception e)
            {
                li_js = 0;
            }

            return li_js;
        }

        private void buttonAddLine_Click(object sender, System.EventArgs e)
        {
            // InsertRow(1) puts an empty row before the current first row. The row is then made
            // current and scrolled into view so the child, number and text can be typed directly.
            dw_list.InsertRow(1);
            dw_list.SetRow(1);
            dw_list.ScrollToRow(1);
        }

        private void comboBoxClass_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebuilds the child lists for the newly chosen class, which in turn rebuilds the
            // grid.
            this.loadChild();
        }

        private void buttonRefresh_Click(object sender, System.EventArgs e)
        {
            // Empties the grid, reloads the class list and recounts the cost label.
            this.dw_list.Reset();
            this.loadClass();
            this.calculWillPay();
        }

        // 아동 셋팅
        private void loadChild()
        {
            // Looks up the class code for the chosen class name, then loads the active, visible
            // children (chstatus '1', chvisible 'Y'). There is no class filter when index 0 is
            // chosen or when the lookup fails and leaves ls_classno empty.
            string					ls_sql="";
            string					ls_classno="";
            if(this.oleDbConnection1.State == ConnectionState.Closed)
            {
                this.oleDbConnection1.Open();
            }

            // 반
            if (this.comboBoxClass.SelectedIndex != 0) 
            {
                ls_sql =	" select ";
                ls_sql +=	"		classCode ";
                ls_sql +=	"	from ";
                ls_sql +=	"		classTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
                ls_sql +=	"	where ";
                ls_sql +=	"		noteid = ?";
                ls_sql +=	"		and className = ?";
                
                oleDbCommand1	= new OleDbCommand(ls_sql, this.oleDbConnection1);
                oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
                // SelectedItem is read only when the index is not 0. It is bound second, matching
                // the order of the ? markers.
                oleDbCommand1.Parameters.AddWithValue("@className", this.comboBoxClass.SelectedItem.ToString());

                try
                {
                    ls_classno = this.oleDbCommand1.ExecuteScalar().ToString();
                }
                catch (Exception e)
                {
                    ls_classno = "";
                }
                this.oleDbCommand1.Dispose();
            }

            // 아동
            ls_sql =	" select ";
            ls_sql +=	"		childNo, chname, chpname, chptel ";
            ls_sql +=	"	from ";
            ls_sql +=	"		childTable" + zalveNix.FormZalveNixMain.is_postfix + " ";
            ls_sql +=	"	where ";
            ls_sql +=	"		noteid = ?";
            // The optional class filter and its parameter are added under the same condition, so
            // the positional markers and bound values stay aligned.
            if (ls_classno != "")
            {
                ls_sql +=	"		and classNo = ?";
            }
            ls_sql +=	"		and chstatus = '1' ";
            ls_sql +=	"		and chvisible = 'Y' ";
            ls_sql +=	"	order by chname asc ";
            this.oleDbCommand1	= new OleDbCommand(ls_sql, this.oleDbConnection1);
            this.oleDbCommand1.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            if (ls_classno != "")
            {
                this.oleDbCommand1.Parameters.AddWithValue("@classNo", ls_classno);
            }

            OleDbDataReader	loleDR;
            loleDR = this.oleDbCommand1.ExecuteReader();
            this.comboBoxChild.Items.Clear();
            this.comboBoxChildNo.Items.Clear();
            this.comboBoxMobile.Items.Clear();
            this.comboBoxParent.Items.Clear();
            // Index 0 of every list is a placeholder ('0' in the hidden ones), so reader row n
            // lands at index n+1 in all four lists together.
            this.comboBoxChild.Items.Add("[모든 아동]");
            this.comboBoxChildNo.Items.Add("0");
            this.comboBoxMobile.Items.Add("0");
            this.comboBoxParent.Items.Add("0");
            while (loleDR.Read())
            {
                this.comboBoxChild.Items.Add(loleDR.GetString(1));
                this.comboBoxChildNo.Items.Add(loleDR.GetInt32(0).ToString());
                // The guardian name and phone go through the indexer and ToString, so a database
                // null becomes an empty string.
                this.comboBoxParent.Items.Add(loleDR[2].ToString());
                this.comboBoxMobile.Items.Add(loleDR[3].ToString());
            }
            loleDR.Close();
            this.oleDbCommand1.Dispose();
            this.oleDbConnection1.Close();	
            // Setting the first entry triggers comboBoxChild_SelectedIndexChanged and therefore
            // setDwList, after the connection is closed.
            this.comboBoxChild.SelectedIndex = 0;	
        }

        private void comboBoxChild_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            setDwList();
        }

        /// <summary>
        /// Clears the grid and appends one row per child, or only for the selected child. Name,
        /// guardian and phone come from the parallel combo lists at the same index, and redraw
        /// stays off while rows are added.
        /// </summary>
        private void setDwList()
        {
            this.dw_list.SetRedrawOff();
            this.dw_list.Reset();

            // Fewer than two items means only the placeholder is present, so the grid is left
            // empty.
            if (this.comboBoxChild.Items.Count < 2) 
            {
                this.dw_list.SetRedrawOn();
                this.dw_list.Refresh();
                return;
            }

            string ls_msg="";
            int li_row=0;
            for (int i=1; i<this.comboBoxChild.Items.Count; i++)
            {
                // A SelectedIndex of 0 or -1 includes every child. Otherwise only the index equal
                // to the selection passes, so exactly one row is built.
                if (this.comboBoxChild.SelectedIndex <= 0 || this.comboBoxChild.SelectedIndex == i)
                {
                    // InsertRow(0) appends after the last row, so the rows keep the name order
                    // from the query.
                    li_row = dw_list.InsertRow(0);
                    dw_list.SetItemString(li_row, "mchildname", this.comboBoxChild.Items[i].ToString());
                    dw_list.SetItemString(li_row, "mparentname", this.comboBoxParent.Items[i].ToString());

                    int					li_temp=0;
                    try
                    {
                        // Spaces and hyphens are removed and the digits are parsed as an int,
                        // which drops the leading zero. 010-1234-5678 becomes 1012345678 and is
                        // written back as 01012345678. A number that is empty, non-numeric or
                        // beyond the int range parses to 0, which leaves mnumber blank and sets
                        // mchk to N.
                        li_temp = System.Convert.ToInt32(this.comboBoxMobile.Items[i].ToString().Replace(" ", "").Replace("-", ""));
                    }
                    catch (Exception e)
                    {
                        li_temp = 0;
                    }
                    if (li_temp != 0) 
                    {
                        dw_list.SetItemString(li_row, "mnumber", "0"+li_temp.ToString());
                    } 
                    else 
                    {
                        dw_list.SetItemString(li_row, "mnumber", "");
                        dw_list.SetItemString(li_row, "mchk", "N");
                    }

                    ls_msg="";
                    // The message is built as an optional child-name greeting, then the trimmed
                    // text box content, then an optional " - " and the facility name. checkText
                    // then cuts it to 80 units.
                    if(this.checkBoxParent.Checked)
                    {
                        ls_msg += this.comboBoxChild.Items[i].ToString() + "의 보호자님,";
                    }

                    ls_msg += this.textBoxSmsText.Text.Trim();
                    if(this.checkBoxName.Checked)
                    {
                        ls_msg = ls_msg + " - " + this.is_name;
                    }


                    dw_list.SetItemString(li_row, "mtext", this.checkText(ls_msg));
                }
            }
            this.dw_list.SetRedrawOn();
            this.dw_list.Refresh();
            // Reapplies the select-all state to the new rows and recounts the cost. With
            // select-all unchecked, every row ends with mchk N, including rows that have numbers.
            this.checkBoxSelectAll_CheckedChanged(this, null);
        }

        /// <summary>
        /// Rewrites rows 1, 2, 3… in place with the values setDwList would build, without clearing
        /// or inserting rows. The phone text is parsed here without removing spaces or hyphens, so
        /// a formatted number gives 0 and its row is blanked and set to N.
        /// </summary>
        private void setDwListNotReset()
        {
            this.dw_list.SetRedrawOff();

            if (this.comboBoxChild.Items.Count < 2) 
            {
                this.dw_list.SetRedrawOn();
                this.dw_list.Refresh();
                return;
            }

            string ls_msg="";
            int li_row=0;
            for (int i=1; i<this.comboBoxChild.Items.Count; i++)
            {
                if (this.comboBoxChild.SelectedIndex <= 0 || this.comboBoxChild.SelectedIndex == i)
                {
                    li_row++;
                    dw_list.SetItemString(li_row, "mchildname", this.comboBoxChild.Items[i].ToString());
                    dw_list.SetItemString(li_row, "mparentname", this.comboBoxParent.Items[i].ToString());
                    int					li_temp=0;
                    try
                    {
                        li_temp = System.Convert.ToInt32(this.comboBoxMobile.Items[i].ToString());
                    }
                    catch (Exception e)
                    {
                        li_temp = 0;
                    }
                    if (li_temp != 0) 
                    {
                        dw_list.SetItemString(li_row, "mnumber", "0"+li_temp.ToString());
                    } 
                    else 
                    {
                        dw_list.SetItemString(li_row, "mnumber", "");
                        dw_list.SetItemString(li_row, "mchk", "N");
                    }

                    ls_msg="";
                    if(this.checkBoxParent.Checked)
                    {
                        ls_msg += this.comboBoxChild.Items[i].ToString() + "의 보호자님,";
                    }

                    ls_msg += this.textBoxSmsText.Text.Trim();
                    if(this.checkBoxName.Checked)
                    {
                        ls_msg = ls_msg + " - " + this.is_name;
                    }


                    dw_list.SetItemString(li_row, "mtext", this.checkText(ls_msg));
                }
            }
            this.dw_list.SetRedrawOn();
            this.dw_list.Refresh();
        }

        /// <summary>
        /// Counts characters above the ASCII range as two units and the rest as one. Text under 81
        /// units is returned unchanged; otherwise characters are kept until the next one would
        /// bring the count to 81, so the result is at most 80 units. For 41 Korean characters the
        /// count is 82, and the first 40 (80 units) are kept.
        /// </summary>
        private string checkText(string as_text)
        {
            char[] lc_temp = as_text.ToCharArray();
            int li_len=0;
            for (int i=0; i<lc_temp.Length; i++) {
                int li_temp = System.Convert.ToInt32(lc_temp[i]);
                if (li_temp < 0 || li_temp >= 128) 
                {
                    li_len += 2;	
                }
                else 
                {
                    li_len += 1;
                }
            }

            if (li_len < 81) 
            {
                return as_text;
            }

            as_text = "";
            li_len=0;
            for (int i=0; i<lc_temp.Length; i++) {
                int li_temp = System.Convert.ToInt32(lc_temp[i]);
                if (li_temp < 0 || li_temp >= 128) 
                {
                    li_len += 2;	
                }
                else 
                {
                    li_len += 1;
                }

                if (li_len >= 81) 
                {
                    break;
                }

                as_text += lc_temp[i].ToString();
            }

            return as_text;
        }

        /// <summary>
        /// Rebuilds every row from the combo lists and text box, so values typed directly into the
        /// grid are replaced.
        /// </summary>
        private void buttonApplyText_Click(object sender, System.EventArgs e)
        {
            this.setDwList();
        }

        private void buttonSendSMS_Click(object sender, System.EventArgs e)
        {
            // Commits any cell still being edited, so the checks below see its value.
            this.dw_list.AcceptText();
            try
            {
                // The sender number is checked only by parsing it as an int. It must be digits,
                // optionally surrounded by whitespace, within the int range; hyphens or inner
                // spaces fail.
                System.Convert.ToInt32(this.textBoxFromNumber.Text);
            }
            catch (Exception e2)
            {
                System.Windows.Forms.MessageBox.Show("발신 번호가 올바르지 않습니다.\r\n\r\n발신 번호는 숫자로만 입력해주십시오." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Any row that would be sent (number present and mchk not N) but has a null child name
            // stops the send and is made current for editing.
            for (int i=1; i < dw_list.RowCount + 1; i++)
            {
                if (!dw_list.IsItemNull(i, "mnumber") && dw_list.GetItemString(i, "mchk") != "N" && dw_list.GetItemString(i, "mnumber").Trim() != "" && dw_list.IsItemNull(i, "mchildname")) 	
                {
                    System.Windows.Forms.MessageBox.Show("아동 이름이 빈 자료가 있습니다.\r\n\r\n아동 이름을 입력해주십시오." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.dw_list.SetRow(i);
                    this.dw_list.ScrollToRow(i);
                    return;
                }
            }

            OleDbConnection	oleDBConnTemp = new OleDbConnection();
            string	ls_Temp;
            OleDbCommand	oleDBCmdTemp;
            string			lsSQL;

            ls_Temp = System.Windows.Forms.Application.StartupPath;
            oleDBConnTemp.ConnectionString = zalveNix.FormZalveNixMain.is_cs;
            if (oleDBConnTemp.State == ConnectionState.Closed)
                oleDBConnTemp.Open();

            // The sender number is saved before the balance check, so it is kept even when the
            // send is then refused or cancelled.
            lsSQL = " update ";
            lsSQL += "		zalveNixInformation ";
            lsSQL += " set ";
            lsSQL += "		fromMobile = ? ";
            lsSQL += "	where ";
            lsSQL += "		noteid = ?";
            oleDBCmdTemp = new OleDbCommand(lsSQL, oleDBConnTemp);
            oleDBCmdTemp.Parameters.AddWithValue("@fromMobile", this.textBoxFromNumber.Text);
            oleDBCmdTemp.Parameters.AddWithValue("@noteid", zalveNix.FormZalveNixMain.is_password ?? "");
            oleDBCmdTemp.ExecuteNonQuery();
            oleDBCmdTemp.Dispose();
            oleDBConnTemp.Close();

            int li_willchargepoint=0;
            int li_cnt=0;
            // Adds 30 for each row that has a number and whose mchk is not exactly N. A row with
            // mchk unset is counted here, while calculWillPay counts only Y.
            for (int i=1; i<this.dw_list.RowCount + 1; i++)
            {
                if (!dw_list.IsItemNull(i, "mnumber") && this.dw_list.GetItemString(i, "mchk") != "N" && dw_list.GetItemString(i, "mnumber").Trim() != "")
                {
                    li_willchargepoint += 30;
                    li_cnt ++;
                }
            }

            // For example, with a balance of 60, three rows cost 90, so the recharge form is
            // offered and nothing is sent.
            if (this.ii_smsPoint < li_willchargepoint) 
            {
                if (System.Windows.Forms.MessageBox.Show("전송하시려는 문자는 총 " + li_cnt.ToString() + " 건으로 " + li_willchargepoint.ToString() + " 원인데 현재 충전중인 금액은 "+this.ii_smsPoint.ToString() + " 원으로 충전 금액이 부족합니다.\r\n\r\n금액을 충전하시겠습니까 ?" , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
                {
                    // 충전창 띄우기.
                    FormRechargeSMS	lform_recharge = new FormRechargeSMS();
                    lform_recharge.ShowDialog();
                }
                return;
            } 
            else
            {
                // Reached only when the balance covers the cost, which always holds when the count
                // is 0.
                if (li_cnt == 0) 
                {
                    System.Windows.Forms.MessageBox.Show("전송하시려는 유효한 문자가 없습니다.\r\n\r\n전송이 체크되지 않았거나 휴대 전화 번호가 입력되지 않았습니다." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show("전송하시려는 유효한 문자는 총 " + li_cnt.ToString() + " 건입니다.\r\n\r\n정말로 전송하시겠습니까 ?" , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
                {
                    this.Cursor = Cursors.WaitCursor;

                    // Rows are sent in grid order using the same inclusion rule as the count. Each
                    // reply of exactly ok deducts 30 locally and pauses 200 ms on the UI thread.
                    // The first other reply shows an error and stops the loop, leaving later rows
                    // unsent.
                    for (int i=1; i<this.dw_list.RowCount + 1; i++)
                    {
                        if (!dw_list.IsItemNull(i, "mnumber") && this.dw_list.GetItemString(i, "mchk") != "N" && dw_list.GetItemString(i, "mnumber").Trim() != "")
                        {
                            if (this.sendText(this.dw_list.GetItemString(i, "mnumber"), this.dw_list.GetItemString(i, "mtext")) == "ok") 
                            {
                                this.ii_smsPoint -= 30;
                                System.Threading.Thread.Sleep(200);
                            } 
                            else 
                            {
                                System.Windows.Forms.MessageBox.Show("문자 전송 서버와 연결이 원활하지 않거나 시설 아이디가 올바르지 않습니다.\r\n\r\n고객센터 " + zalveNix.FormZalveNixMain.is_ezTel + " 로 문의주십시오." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        }		
                    }
                    this.Cursor = Cursors.Default;
                    // The label shows the locally reduced balance. The completion message also
                    // appears when the loop stopped on an error.
                    this.labelNowPoint.Text = this.ii_smsPoint.ToString()+ " 원";
                    System.Windows.Forms.MessageBox.Show("문자 전송이 완료되었습니다." , zalveNix.FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }

        /// <summary>
        /// Posts the id, the sender number with spaces removed, the recipient and the message as an
        /// encoded form, and returns the first reply chunk trimmed. Any failure returns an empty
        /// string, and buttonSendSMS_Click treats only ok as success.
        /// </summary>
        private string sendText(string as_toNumber, string as_sendText)
        {
            WebResponse	lwr_response = null;
            const string Targeturl = "http://www.notehost.example/ZalveNix/sendSMSbyZalveNixEW.php";

            string as_response="";

            string ls_prepros = "id="+encodeFormValue(zalveNix.FormZalveNixMain.is_password)+"&sendNumber="+encodeFormValue(this.textBoxFromNumber.Text.Replace(" ", ""))+"&toNumber="+encodeFormValue(as_toNumber)+"&sendText="+encodeFormValue(as_sendText);

            try
            {
                //Http Request객체 생성( WebRequest와 HttpWebRequest에서 WebRequest개체를 얻은 후 객체를 캐스팅)
                WebRequest webReq = WebRequest.Create(Targeturl);
                webReq.Method	= "POST"; //방식선택 (Get/Post)
                webReq.ContentType =  "application/x-www-form-urlencoded"; 

                //Post parameter Encoding
                StringBuilder postdata = new StringBuilder();
                if(null != ls_prepros)
                {
                    int index = 0;
                    while (index < ls_prepros.Length)
                    {
                        //parameter에서 ? 나 & 또는 = 위치를 찾음
                        int ichEqualNotation = ls_prepros.IndexOfAny(new char[] { '?', '=', '&' }, index);
                        if (-1 == ichEqualNotation)
                        {
                            postdata.Append(ls_prepros.Substring(index, ls_prepros.Length - index));
                            break;
                        }
                        postdata.Append(ls_prepros.Substring(index, ichEqualNotation - index));
                        postdata.Append(ls_prepros.Substring(ichEqualNotation, 1));
                        index = ichEqualNotation + 1;
                    }

                    byte[] bytes = Encoding.Default.GetBytes(postdata.ToString());
                    webReq.ContentLength =	bytes.Length;
                    Stream os = webReq.GetRequestStream();
                    os.Write(bytes, 0, bytes.Length);
                    os.Close();

                }  
                else webReq.ContentLength = 0;

                lwr_response = webReq.GetResponse();
                Stream s = lwr_response.GetResponseStream();

                Encoding encode = System.Text.Encoding.Default;
                StreamReader sr = new StreamReader(s, encode);

                char[] Buffer = new char[256];
                int Br = sr.Read(Buffer, 0, 256);

                while(Br > 0)
                {
                    //Buffer배열을 Br길이만큼 string 처리
                    string str = new String(Buffer, 0, Br);
                    as_response = str.Trim();

                    break;
                }                
            }
            catch(Exception myException)
            {
            }
            finally
            {
                if(null != lwr_response) lwr_response.Close();
            }

            return as_response;
        }

        /// <summary>
        /// Converts the value to default-code-page bytes and percent-escapes every byte except
        /// ASCII letters, digits and - _ . ~. A space becomes %20, '=' becomes %3D, a multi-byte
        /// character gives one %XX per byte, and null gives an empty string.
        /// </summary>
        private static string encodeFormValue(string as_value)
        {
            if (as_value == null) return "";
            StringBuilder lsb = new StringBuilder();
            foreach (byte b in Encoding.Default.GetBytes(as_value))
            {
                if ((b >= 'a' && b <= 'z') || (b >= 'A' && b <= 'Z') || (b >= '0' && b <= '9') || b == '-' || b == '_' || b == '.' || b == '~')
                    lsb.Append((char)b);
                else
                    lsb.Append('%').Append(b.ToString("X2"));
            }
            return lsb.ToString();
        }

        /// <summary>
        /// Public so that callers outside this form can empty the grid before adding rows with
        /// addList.
        /// </summary>
        public void resetList()
        {
            this.dw_list.Reset();
        }

        /// <summary>
        /// Appends a row with the given values; the message always carries the greeting and the
        /// facility name regardless of the checkboxes and is not passed through checkText. mchk is
        /// Y exactly when the phone, with spaces removed, is non-empty, and the cost label is not
        /// recounted here.
        /// </summary>
        public void addList(string as_chname, string as_chpname, string as_chptel, string as_text)
        {
            int li_row = dw_list.InsertRow(0);
            dw_list.SetItemString(li_row, "mchildname", as_chname);
            dw_list.SetItemString(li_row, "mparentname", as_chpname);
            dw_list.SetItemString(li_row, "mnumber", as_chptel.Replace(" ", ""));
            dw_list.SetItemString(li_row, "mtext", as_chname + " 아동의 보호자님, "+ as_text + " - " + is_name);

            if (as_chptel.Replace(" ", "") != "")
            {
                dw_list.SetItemString(li_row, "mchk", "Y");
            }
            else
            {
                dw_list.SetItemString(li_row, "mchk", "N");
            }
        }

        private void checkBoxParent_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both checkboxes rebuild the whole grid, because the greeting and the facility name
            // are baked into each row's mtext.
            setDwList();	
        }

        private void checkBoxName_CheckedChanged(object sender, System.EventArgs e)
        {
            setDwList();			
        }

        private void checkBoxSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Commits pending edits before the flags are rewritten. Checking sets Y only on rows
            // with a number and leaves the others as they are, while unchecking sets N on every
            // row.
            this.dw_list.AcceptText();

            if (this.checkBoxSelectAll.Checked) 
            {
                for (int i=1; i<this.dw_list.RowCount + 1; i++)
                {
                    if (!this.dw_list.IsItemNull(i, "mnumber") && this.dw_list.GetItemString(i, "mnumber").Trim() != "") 
                    {
                        this.dw_list.SetItemString(i, "mchk", "Y");
                    }	
                }
            } 
            else 
            {
                for (int i=1; i<this.dw_list.RowCount + 1; i++)
                {
                    this.dw_list.SetItemString(i, "mchk", "N");
                }
            }
            this.calculWillPay();
        }

        private void dw_list_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {	
            // ObjectUnderMouse gives the grid object and row under the pointer; only a press on
            // the mchk column starts a range.
            if (this.dw_list.ObjectUnderMouse.Gob.Name == "mchk")
            {
                this.ii_dragStartRow = this.dw_list.ObjectUnderMouse.RowNumber;
            }
            else this.ii_dragStartRow = 0;
        }

        private void dw_list_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int					ll_row=0;
            if (this.dw_list.ObjectUnderMouse.Gob.Name == "mchk") 
            {
                ll_row = this.dw_list.ObjectUnderMouse.RowNumber;
            } 
            else 
            {
                this.ii_dragStartRow = 0;
                return;
            }

            // Both ends must be real rows, from 1 to RowCount, or nothing is toggled.
            if (this.ii_dragStartRow < 1 || this.ii_dragStartRow > this.dw_list.RowCount)
                return;

            if (ll_row < 1 || ll_row > this.dw_list.RowCount)
                return;

            // Flips N and Y on every row between the two ends, including the release row but not
            // the press row. A press on 2 and release on 5 flips rows 3, 4 and 5, and a press on 5
            // and release on 2 flips rows 2, 3 and 4. A row with mchk unset is not N, so it
            // becomes N.
            if (this.ii_dragStartRow > ll_row)
            {
                for (int i=ll_row; i<this.ii_dragStartRow + 1; i++)
                {
                    if (i != this.ii_dragStartRow) 
                    {
                        if (this.dw_list.GetItemString(i, "mchk") == "N") 
                        {
                            this.dw_list.SetItemString(i, "mchk", "Y");
                        } 
                        else 
                        {
                            this.dw_list.SetItemString(i, "mchk", "N");
                        }
                    }
                }		
            }
            else
            {
                for (int i=this.ii_dragStartRow; i<ll_row + 1; i++)
                {
                    if (i != this.ii_dragStartRow) 
                    {
                        if (this.dw_list.GetItemString(i, "mchk") == "N") 
                        {
                            this.dw_list.SetItemString(i, "mchk", "Y");
                        } 
                        else 
                        {
                            this.dw_list.SetItemString(i, "mchk", "N");
                        }
                    }
                }		
            }
            this.calculWillPay();
        }

        private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
        {
            // Recounts when a cell change is committed; dw_list_EditChanged does the same while a
            // cell is being typed in.
            this.calculWillPay();
        }

        /// <summary>
        /// Counts the rows whose mchk is exactly Y and whose number is non-blank, at 30 each, and
        /// writes the count and the cost to labelWillPay.
        /// </summary>
        private void calculWillPay()
        {
            int				li_Count=0;

            this.dw_list.AcceptText();
            for (int i=1; i<this.dw_list.RowCount + 1; i++)
                {
                    if (this.dw_list.GetItemString(i, "mchk") == "Y" && !this.dw_list.IsItemNull(i, "mnumber") && this.dw_list.GetItemString(i, "mnumber").Trim() != "") 
                    {
                        li_Count++;	
                    }	
                }

            int					li_Money = 0;
            li_Money = li_Count*30;

            string				ls_Temp;
            // The n format adds group separators and, in cultures that use two decimals, a suffix
            // such as .00. Cutting the last three characters removes it, so four rows give 120,
            // formatted as 120.00 and shown as 120.
            ls_Temp = li_Money.ToString("n");
            ls_Temp = ls_Temp.Substring(0, ls_Temp.Length-3);
            this.labelWillPay.Text = "전송 : " + li_Count + " 건(" + ls_Temp + " 원)";

        }

        private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
        {
            // Recounts the cost on every keystroke in a grid cell.
            this.calculWillPay();
        }


    }
}
