using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix {
	/// <summary>
	/// 주 화면입니다. 각 화면을 MDI 자식으로 열고, 로그인이 채운 공용 값을 가집니다.
	/// </summary>
	public class FormZalveNixMain : System.Windows.Forms.Form {
		public static string	is_cs			= "";
		public static string	is_password		= "";
		public static string	is_postfix		= "";
		public static string	is_ezTitle		= "이지노트";
		public static string	is_ezTel		= "";
		public static string	is_ezHomepage	= "http://www.ledger-app.example";
		public static string	is_versionType	= "Demo";

		bool		ib_cashManagerToBeReload	= false;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemCash;
		private System.Windows.Forms.MenuItem menuItemCharge;
		private System.Windows.Forms.MenuItem menuItemBudget;
		private System.Windows.Forms.MenuItem menuItemPay;
		private System.Windows.Forms.MenuItem menuItemChild;
		private System.Windows.Forms.MenuItem menuItemStat;
		private System.Windows.Forms.MenuItem menuItemBank;
		private System.Windows.Forms.MenuItem menuItemGeneral;
		private System.Windows.Forms.MenuItem menuItemWindow;

		private System.ComponentModel.Container components = null;

		public FormZalveNixMain() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemCash = new System.Windows.Forms.MenuItem("현금 출납");
			this.menuItemCharge = new System.Windows.Forms.MenuItem("보육료");
			this.menuItemBudget = new System.Windows.Forms.MenuItem("예산");
			this.menuItemPay = new System.Windows.Forms.MenuItem("급여");
			this.menuItemChild = new System.Windows.Forms.MenuItem("아동");
			this.menuItemStat = new System.Windows.Forms.MenuItem("통계");
			this.menuItemBank = new System.Windows.Forms.MenuItem("은행");
			this.menuItemGeneral = new System.Windows.Forms.MenuItem("일반");
			this.menuItemWindow = new System.Windows.Forms.MenuItem("창");
			this.menuItemWindow.MdiList = true;
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemCash, this.menuItemCharge, this.menuItemBudget, this.menuItemPay, this.menuItemChild,
				this.menuItemStat, this.menuItemBank, this.menuItemGeneral, this.menuItemWindow});

			// 현금 출납
			addMenu(this.menuItemCash, "현금 출납부", delegate { return new FormCashManager(); });
			addMenu(this.menuItemCash, "MiniNote", delegate { return new FormMiniNote("", 11, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("yyyyMMdd")); });
			addMenu(this.menuItemCash, "관항목 코드 관리", delegate { return new FormCodeManager(); });
			addMenu(this.menuItemCash, "총계정 원장", delegate { return new FormAllTreeList(isBudget1000(), 0); });
			addMenu(this.menuItemCash, "총계정 원장", delegate { return new FormAllTreeListDetail(isBudget1000(), 0); });
			addMenu(this.menuItemCash, "과목 전용 조서", delegate { return new FormSCodeChangeList(); });

			// 보육료

			// 예산

			// 급여

			// 아동

			// 통계

			// 은행
			addMenu(this.menuItemCash, "은행 거래내역 가져오기", delegate { return new FormBankToNote(); });
			addMenu(this.menuItemCash, "은행 엑셀 파일 가져오기", delegate { return new FormBankToNoteByExcel(); });

			// 일반

			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "FormZalveNixMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = is_ezTitle;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		}

		/// <summary>
		/// 메뉴 항목을 하나 답니다. 항목은 화면의 제목을 보이고, 누르면 그 화면을 MDI 자식으로 엽니다.
		/// </summary>
		private MenuItem addMenu(MenuItem a_group, string as_title, Func<Form> a_create) {
			MenuItem item = new MenuItem(as_title, delegate { openChild(a_create()); });
			a_group.MenuItems.Add(item);
			return item;
		}

		/// <summary>
		/// 화면을 MDI 자식으로 엽니다. 같은 화면이 이미 열려있으면 그 화면을 앞으로 가져옵니다.
		/// </summary>
		public Form openChild(Form a_form) {
			foreach (Form f in MdiChildren) {
				if (f.GetType() == a_form.GetType() && f.Text == a_form.Text) {
					a_form.Dispose();
					f.Activate();
					return f;
				}
			}
			a_form.MdiParent = this;
			a_form.Show();
			return a_form;
		}

		public string getVersionType() {
			return is_versionType;
		}

		public bool isCashManagerToBeReload() {
			return ib_cashManagerToBeReload;
		}

		public void setCashManagerReloaded() {
			ib_cashManagerToBeReload = false;
		}

		public void reloadCashByCharge() {
			ib_cashManagerToBeReload = true;
		}

		public void reloadCashByPay() {
			ib_cashManagerToBeReload = true;
		}

		public void reloadCashManager() {
			foreach (Form f in MdiChildren) if (f is FormCashManager) ((FormCashManager)f).reload();
		}

		public void readDwMain(bool ab_scrollChk) {
			foreach (Form f in MdiChildren) if (f is FormCashManager) ((FormCashManager)f).readDwMain(ab_scrollChk);
		}

		public void readDw() {
			foreach (Form f in MdiChildren) if (f is FormCashManager) ((FormCashManager)f).readDw();
		}

		/// <summary>
		/// 예산 단위가 천원인지(zalveNixInformation.budgetBaseMoney == 1000) 읽습니다. 값이 없으면 천원입니다.
		/// </summary>
		public static bool isBudget1000() {
			System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(is_cs);
			con.Open();
			System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("select budgetBaseMoney from zalveNixInformation" + is_postfix + " where noteid = ?", con);
			cmd.Parameters.AddWithValue("noteid", is_password);
			object o = cmd.ExecuteScalar();
			con.Close();
			return o == null || o == DBNull.Value || Convert.ToInt32(o) == 1000;
		}

		public void reloadBudgetBase() {
		}

		public void reloadBudgetIncome() {
		}

		public void reloadBudgetOutput() {
		}

		public void reloadCharge() {
		}

		public void reloadCharge34() {
		}

		public void reloadPay() {
		}

		public void reloadGovAdd() {
		}

		public void checkClassSaved() {
		}

		public void menuItemBudgetIncome_Click(object sender, System.EventArgs e) {
		}

		public void menuItemBudgetOutput_Click(object sender, System.EventArgs e) {
		}
	}
}
