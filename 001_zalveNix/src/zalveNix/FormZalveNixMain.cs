/*
 * Hosts the screens as MDI children under a main menu and holds the static connection string, note
 * ID and version values that the forms read. Each menu entry builds a fresh form and hands it to
 * openChild, which reuses an open screen of the same type and title. batchPrint drives several of
 * those screens to count pages, prints an optional contents page and then runs the queued prints
 * in order. The reload methods let a screen that saved data refresh the other open screens it
 * affects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace zalveNix {
	/// <summary>
	/// 주 화면입니다. 각 화면을 MDI 자식으로 열고, 로그인이 채운 공용 값을 가집니다.
	/// </summary>
	public class FormZalveNixMain : System.Windows.Forms.Form {
		/// <summary>
		/// Filled by Program.setLogin before the main form is created; the queries shown connect
		/// with is_cs, select their row with is_password as noteid, and append is_postfix to the
		/// table name.
		/// </summary>
		public static string	is_cs			= "";
		public static string	is_password		= "";
		public static string	is_postfix		= "";
		public static string	is_ezTitle		= "이지노트";
		public static string	is_ezTel		= "";
		public static string	is_ezHomepage	= "http://www.ledger-app.example";
		public static string	is_versionType	= "Demo";

		/// <summary>
		/// Raised by reloadCashByCharge and reloadCashByPay, read through isCashManagerToBeReload
		/// and cleared by setCashManagerReloaded; nothing else in this class acts on it.
		/// </summary>
		bool		ib_cashManagerToBeReload	= false;
		// 일괄 출력의 목차
		Sybase.DataWindow.DataWindowControl dw_printBatchTitle;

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
			addMenu(this.menuItemCash, "총계정원장 (계정별 현황)", delegate { return new FormAllTreeListDetail(isBudget1000(), 1); });
			addMenu(this.menuItemCash, "과목 전용 조서", delegate { return new FormSCodeChangeList(); });
			this.menuItemCash.MenuItems.Add(new MenuItem("일괄 출력", delegate { batchPrint(); }));
			addMenu(this.menuItemCash, "해야할 일 체크리스트", delegate { return new FormToDoCheck(); });

			// 보육료
			addMenu(this.menuItemCharge, "보육료 작성", delegate { return new FormChargeInput(); });
			addMenu(this.menuItemCharge, "년간 보육료 대장", delegate { return new FormChargeList(); });
			addMenu(this.menuItemCharge, "년간 보육료 대장 (간편 출력)", delegate { return new FormChargeMiniList(); });
			addMenu(this.menuItemCharge, "월별 보육료 대장 (보육료 수납 일기장)", delegate { return new FormChargeMonthList(); });
			addMenu(this.menuItemCharge, "월별 수입자 부담금 대장 (보육료 수납 일기장)", delegate { return new FormChargeMonthList2(); });
			addMenu(this.menuItemCharge, "특별활동비대장", delegate { return new FormChargeMonthList3(); });
			addMenu(this.menuItemCharge, "미수납 보육료", delegate { return new FormChargeNotAccept(); });
			addMenu(this.menuItemCharge, "아동별 수납 현황", delegate { return new FormReportCharge(); });
			addMenu(this.menuItemCharge, "정부 보조금 명세서", delegate { return new FormGovAddList(); });
			addMenu(this.menuItemCharge, "정부 보조금 대장", delegate { return new FormGovMonthList(); });

			// 예산
			this.menuItemBudget.MenuItems.Add(new MenuItem("세입 예산서", new EventHandler(this.menuItemBudgetIncome_Click)));
			this.menuItemBudget.MenuItems.Add(new MenuItem("세출 예산서", new EventHandler(this.menuItemBudgetOutput_Click)));
			addMenu(this.menuItemBudget, "추가경정 세입예산서", delegate { return new FormBudgetAddInput(0); });
			addMenu(this.menuItemBudget, "추가경정 세출예산서", delegate { return new FormBudgetAddOutput(1); });
			addMenu(this.menuItemBudget, "세입 세출 예산 총괄", delegate { return new FormBudgetAll(isBudget1000()); });
			addMenu(this.menuItemBudget, "세입/세출 예산서 간단하게 작성하기", delegate { return new FormEasyBudget(); });
			addMenu(this.menuItemBudget, "예비비사용조서", delegate { return new FormReadyBudgetList(); });
			addMenu(this.menuItemBudget, "세입 결산서", delegate { return new FormReportBudget(0); });
			addMenu(this.menuItemBudget, "세출 결산서", delegate { return new FormReportBudgetOutput(1); });
			addMenu(this.menuItemBudget, "필수 소진 계정의 세입 대비 대출 현황", delegate { return new FormIncomeOutputStas(); });

			// 급여
			addMenu(this.menuItemPay, "종사자 관리", delegate { return new FormEmployee(); });
			addMenu(this.menuItemPay, "은행용 급여 명세서", delegate { return new FormPayBank(); });
			addMenu(this.menuItemPay, "종사자별 급여 명세서", delegate { return new FormPayBankDetail(); });
			addMenu(this.menuItemPay, "급여 대장", delegate { return new FormPayList(); });
			addMenu(this.menuItemPay, "급여 대장 대장 월별 합계", delegate { return new FormPayListSum(); });
			addMenu(this.menuItemPay, "월별 지급/공제 급여 현황", delegate { return new FormPayMonthList(); });
			addMenu(this.menuItemPay, "종사자별 월별 급여 대장 현황", delegate { return new FormPayYearDetail(); });
			addMenu(this.menuItemPay, "급여 대장 양식 관리", delegate { return new FormPayTitleSetup(); });
			addMenu(this.menuItemPay, "호봉관리", delegate { return new FormSalaryClass(); });
			addMenu(this.menuItemPay, "건강보험 관리", delegate { return new FormHealthInsure(); });
			addMenu(this.menuItemPay, "국민연금", delegate { return new FormNps(); });

			// 아동
			addMenu(this.menuItemChild, "원아 관리", delegate { return new FormChild(); });
			addMenu(this.menuItemChild, "아동 반 관리", delegate { return new FormChildClass(); });
			addMenu(this.menuItemChild, "입소 신청서", delegate { return new FormChildInRequest(); });
			addMenu(this.menuItemChild, "졸업 아동 연명부", delegate { return new FormGraduateChildList(); });
			addMenu(this.menuItemChild, "퇴소 아동 연명부", delegate { return new FormOutChildList(); });
			addMenu(this.menuItemChild, "연말정산 영수증 준비", delegate { return new FormPrintReceiptYear(); });
			addMenu(this.menuItemChild, "비품대장", delegate { return new FormFixtureList(); });
			addMenu(this.menuItemChild, "도서관리대장", delegate { return new FormBookList(); });
			addMenu(this.menuItemChild, "미디어 관리 대장", delegate { return new FormMediaList(); });
			addMenu(this.menuItemChild, "교구관리대장", delegate { return new FormToyList(); });
			addMenu(this.menuItemChild, "소모품 관리 대장", delegate { return new FormConsumable(); });
			addMenu(this.menuItemChild, "DM 발송용 라벨 출력", delegate { return new FormDM(); });

			// 통계
			addMenu(this.menuItemStat, "월별 대차표", delegate { return new FormMonthStat(isBudget1000()); });
			addMenu(this.menuItemStat, "지난 달 대비 계정별 현황", delegate { return new FormPrevMonthStat(); });
			addMenu(this.menuItemStat, "지정 계정 월별 통계", delegate { return new FormCodeMonthStat(); });
			addMenu(this.menuItemStat, "지정 계정 년도별 통계", delegate { return new FormCodeYearStat(); });
			addMenu(this.menuItemStat, "합계 시산표", delegate { return new FormAllCodeMonthly(); });

			// 은행
			addMenu(this.menuItemBank, "은행 거래내역 가져오기", delegate { return new FormBankToNote(); });
			addMenu(this.menuItemBank, "은행 엑셀 파일 가져오기", delegate { return new FormBankToNoteByExcel(); });

			// 일반
			addMenu(this.menuItemGeneral, "이지노트 환경설정", delegate { return new FormSetup(); });
			addMenu(this.menuItemGeneral, "" + is_ezTitle + " 공지사항", delegate { return new FormNotice(); });
			addMenu(this.menuItemGeneral, "보호자에게 문자 보내기", delegate { return new FormSendSMS(); });
			addMenu(this.menuItemGeneral, "" + is_ezTitle + " 정품등록", delegate { return new FormRegister(); });

			this.ClientSize = new System.Drawing.Size(1024, 740);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu1;
			this.Name = "FormZalveNixMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = is_ezTitle;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FormZalveNixMain_Load);
		}

		// 해야할 일 체크리스트의 "실행시 자동으로 나타내기" (zalveNixInformation.showToDoList) 가 'Y' 이면 시작할 때 엽니다.
		private void FormZalveNixMain_Load(object sender, System.EventArgs e) {
			// A missing row gives null and an empty cell gives DBNull, whose text is empty, so in
			// either case the checklist stays closed.
			object o = readInformation("showToDoList");
			if (o != null && o.ToString() == "Y")
				openChild(new FormToDoCheck());
		}

		/// <summary>
		/// 메뉴 항목을 하나 답니다. 항목은 화면의 제목을 보이고, 누르면 그 화면을 MDI 자식으로 엽니다.
		/// </summary>
		private MenuItem addMenu(MenuItem a_group, string as_title, Func<Form> a_create) {
			// The form is created at click time, not when the menu is built, so each click makes a
			// new instance; if a matching screen is already open, openChild disposes that instance
			// and brings the existing one forward.
			MenuItem item = new MenuItem(as_title, delegate { openChild(a_create()); });
			a_group.MenuItems.Add(item);
			return item;
		}

		/// <summary>
		/// 화면을 MDI 자식으로 엽니다. 같은 화면이 이미 열려있으면 그 화면을 앞으로 가져옵니다.
		/// </summary>
		public Form openChild(Form a_form) {
			// A match needs both the same class and the same title, so two screens of one class
			// with different titles can be open side by side; the caller then gets back the
			// existing form, not the one it passed in.
			foreach (Form f in MdiChildren) {
				if (f.GetType() == a_form.GetType() && f.Text == a_form.Text) {
					a_form.Dispose();
					f.Activate();
					return f;
				}
			}
			a_form.MdiParent = this;
			// Mono 은 최대화로 여는 MDI 자식의 Activated 를 Load 보다 먼저 부른다: 보통 상태로 먼저 보여 Load 를 마친 뒤 상태를 준다.
			FormWindowState l_state = a_form.WindowState;
			a_form.WindowState = FormWindowState.Normal;
			a_form.Show();
			a_form.WindowState = l_state;
			return a_form;
		}

		/// <summary>
		/// 일괄 출력 : FormBatchPrint 에서 고른 년, 월, 출력물을 각 화면에 불러 쪽수를 세고, 목차를 고르면 목차를
		/// 첫 장으로 찍은 뒤 대화상자의 순서대로 프린트한다.
		/// </summary>
		public void batchPrint() {
			FormBatchPrint lw_batch = new FormBatchPrint();
			lw_batch.ShowDialog();
			// Cancelling the dialog prints nothing.
			if (!lw_batch.checkPrint())
				return;

			int li_year = lw_batch.getYear();
			int li_month = lw_batch.getMonth();

			// Three parallel lists: index i of each holds one printout's contents title, its page
			// count and the action that prints it, so every branch below must add to all three
			// together.
			System.Collections.Generic.List<string> la_titles = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<int> la_pages = new System.Collections.Generic.List<int>();
			System.Collections.Generic.List<MethodInvoker> la_prints = new System.Collections.Generic.List<MethodInvoker>();

			// 예산총칙, 결산총괄 : 고른 년도로 FormPrint 에서 불러온다.
			if (lw_batch.checkBuddgetFirst()) {
				FormPrint lw_print = new FormPrint("예산총칙", "dw_printbudgetall", "", "예산총칙 출력");
				lw_print.setYear(li_year);
				la_titles.Add("세입/세출 예산 총칙");
				la_pages.Add(lw_print.getPrintPages());
				la_prints.Add(delegate { lw_print.batchPrint(); lw_print.Dispose(); });
			}
			// 예산 총괄, 세입/세출 예산서, 추경 예산서 : 각 화면이 고른 년도를 불러 찍는다. 예산서는 예산 화면의 인쇄처럼 FormPrint 에서 찍는다.
			if (lw_batch.checkBudgetAll()) {
				FormBudgetAll lw_budgetAll = (FormBudgetAll)openChild(new FormBudgetAll(isBudget1000()));
				lw_budgetAll.batchData(0, li_year, li_month);
				la_titles.Add("세입/세출 예산 총괄");
				la_pages.Add(lw_budgetAll.getPrintPages());
				la_prints.Add(lw_budgetAll.batchPrint);
			}
			// The check sits in the loop condition, so an unticked budget option skips both
			// passes; ls_type and lw_print are declared inside the body, so each queued delegate
			// keeps its own FormPrint.
			for (int li_type = 0; li_type < 2 && lw_batch.checkBudget(); li_type++) {
				string ls_type = li_type == 0 ? "세입" : "세출";
				FormPrint lw_print = new FormPrint(ls_type + "예산", "dw_printbudgetinput", li_year.ToString() + "N", ls_type + " 예산서 출력");
				la_titles.Add(ls_type + " 예산서");
				la_pages.Add(lw_print.getPrintPages());
				la_prints.Add(delegate { lw_print.batchPrint(); lw_print.Dispose(); });
			}
			if (lw_batch.checkBudgetAdd()) {
				FormBudgetAddInput lw_addIncome = (FormBudgetAddInput)openChild(new FormBudgetAddInput(0));
				FormBudgetAddOutput lw_addOutput = (FormBudgetAddOutput)openChild(new FormBudgetAddOutput(1));
				lw_addIncome.batchData(li_year);
				lw_addOutput.batchData(li_year);
				la_titles.AddRange(new string[] { "세입 추경 예산서", "세출 추경 예산서" });
				la_pages.AddRange(new int[] { lw_addIncome.getPrintPages(), lw_addOutput.getPrintPages() });
				la_prints.AddRange(new MethodInvoker[] { lw_addIncome.batchPrint, lw_addOutput.batchPrint });
			}
			if (lw_batch.checkReportBudgetAll()) {
				FormPrint lw_print = new FormPrint("결산총괄", "dw_printreportall", "", "결산총괄 출력");
				lw_print.setYear(li_year);
				la_titles.Add("세입/세출 결산 총괄");
				la_pages.Add(lw_print.getPrintPages());
				la_prints.Add(delegate { lw_print.batchPrint(); lw_print.Dispose(); });
			}
			// 세입/세출 결산서 : 시작 쪽을 넘긴다.
			if (lw_batch.checkReportBudget()) {
				FormReportBudget lw_reportIncome = (FormReportBudget)openChild(new FormReportBudget(0));
				FormReportBudgetOutput lw_reportOutput = (FormReportBudgetOutput)openChild(new FormReportBudgetOutput(1));
				lw_reportIncome.batchData(li_year);
				lw_reportOutput.batchData(li_year);
				// The start page counts everything queued so far, with the contents page excluded:
				// if earlier items total 7 pages, the income report starts at 8 and the output
				// report at 8 plus the income page count.
				int li_start = 1 + System.Linq.Enumerable.Sum(la_pages);
				int li_incomePages = lw_reportIncome.getPrintPages();
				la_titles.AddRange(new string[] { "세입 결산서", "세출 결산서" });
				la_pages.AddRange(new int[] { li_incomePages, lw_reportOutput.getPrintPages() });
				la_prints.Add(delegate { lw_reportIncome.batchPrint(li_start); });
				la_prints.Add(delegate { lw_reportOutput.batchPrint(li_start + li_incomePages); });
			}

			// 총계정원장 (총괄, 계정별 현황) : 수입과 지출을 따로 찍는다.
			for (int li_type = 1; li_type < 3; li_type++) {
				// A C# for loop shares one variable across all passes, so without this copy both
				// queued delegates would see the value left after the loop, 3; the copy gives the
				// first delegate 1 and the second 2.
				int li_ledgerType = li_type;
				string ls_type = li_type == 1 ? " (수입)" : " (지출)";
				if (lw_batch.checkAllTree()) {
					FormAllTreeList lw_tree = (FormAllTreeList)openChild(new FormAllTreeList(isBudget1000(), 0));
					lw_tree.batchData(li_ledgerType, li_year, li_month);
					la_titles.Add("총계정원장 (총괄)" + ls_type);
					la_pages.Add(lw_tree.getPrintPages());
					// openChild can return the same open screen for both passes, so the delegate
					// reloads this pass's ledger type just before printing.
					la_prints.Add(delegate { lw_tree.batchData(li_ledgerType, li_year, li_month); lw_tree.batchPrint(); });
				}
				if (lw_batch.checkAllTreeCode()) {
					FormAllTreeListDetail lw_detail = (FormAllTreeListDetail)openChild(new FormAllTreeListDetail(isBudget1000(), 0));
					lw_detail.batchData(li_ledgerType, li_year, li_month);
					la_titles.Add("총계정원장 (계정별 현황)" + ls_type);
					// This entry is counted as one page in the contents numbering; the screen is
					// not asked for its page count.
					la_pages.Add(1);
					la_prints.Add(delegate { lw_detail.batchData(li_ledgerType, li_year, li_month); lw_detail.batchPrint(); });
				}
			}

			// 현금출납부와 수입, 지출 결의서 : 현금 출납부 화면에서 그 달의 자료를 골라 프린트한다.
			FormCashManager lw_cash = null;
			// One cash screen serves the cash ledger and both voucher printouts, so it is opened
			// once when any of them is ticked; otherwise lw_cash stays null, and the later uses
			// run only when one of those options is set.
			if (lw_batch.checkCashNote() || lw_batch.checkReportNote() || lw_batch.checkReportNote2()) {
				lw_cash = (FormCashManager)openChild(new FormCashManager());
				lw_cash.batchData(li_year, li_month);
			}
			if (lw_batch.checkCashNote()) {
				la_titles.Add("현금출납부");
				la_pages.Add(lw_cash.getPrintPages());
				la_prints.Add(delegate { lw_cash.batchData(li_year, li_month); lw_cash.batchPrint(); });
			}

			// 보육료대장 : 월별은 보육료 수입 대장, 년간은 그 해의 대장
			if (lw_batch.checkChargeManagerMonth()) {
				FormChargeMonthList lw_chargeMonth = (FormChargeMonthList)openChild(new FormChargeMonthList());
				lw_chargeMonth.batchData(1, li_year, li_month);
				la_titles.Add("보육료 대장 (월별)");
				la_pages.Add(lw_chargeMonth.getPrintPages());
				la_prints.Add(delegate { lw_chargeMonth.batchPrint(); });
			}
			if (lw_batch.checkChargeManagerYear()) {
				FormChargeList lw_chargeYear = (FormChargeList)openChild(new FormChargeList());
				lw_chargeYear.batchData(li_year);
				la_titles.Add("보육료대장 (년간)");
				la_pages.Add(lw_chargeYear.getPrintPages());
				la_prints.Add(delegate { lw_chargeYear.batchPrint(); });
			}

			// 급여대장 : 그 달의 급여 대장
			if (lw_batch.checkPayManager()) {
				FormPayList lw_pay = (FormPayList)openChild(new FormPayList());
				lw_pay.batchData(li_year, li_month);
				la_titles.Add("급여대장");
				la_pages.Add(lw_pay.getPrintPages());
				la_prints.Add(lw_pay.batchPrint);
			}

			for (int li_type = 1; li_type < 3; li_type++) {
				if (!(li_type == 1 ? lw_batch.checkReportNote() : lw_batch.checkReportNote2()))
					continue;
				int li_noteType = li_type;
				// Switching the type before counting gives the page count for this voucher type.
				// The delegate repeats load, type and selection at print time, because the second
				// pass and the cash ledger print reuse the same screen and change its state before
				// the prints run.
				lw_cash.batchDataType(li_noteType);
				la_titles.Add(li_type == 1 ? "수입 (반납) 결의서" : "지출 (반납) 결의서");
				la_pages.Add(lw_cash.getPrintReportPages());
				la_prints.Add(delegate {
					lw_cash.batchData(li_year, li_month);
					lw_cash.batchDataType(li_noteType);
					lw_cash.selectAllData();
					lw_cash.batchPrintReportNote(lw_batch.checkPrintOrderDesc(), lw_batch.checkGroup(), lw_batch.isEnterToSpace(), lw_batch.checkOutputWithConsult());
				});
			}

			// 목차 : 순번, 출력물, 시작 쪽
			if (lw_batch.checkPrintList()) {
				dw_printBatchTitle = new Sybase.DataWindow.DataWindowControl();
				// The contents layout is loaded from zalvenix.pbl beside the executable, and its
				// title is set to the chosen year and month.
				dw_printBatchTitle.LibraryList = Application.StartupPath + "\\zalvenix.pbl";
				dw_printBatchTitle.DataWindowObject = "dw_print_title";
				dw_printBatchTitle.Modify("t_title.text = '" + li_year.ToString() + " 년 " + li_month.ToString() + " 월'");
				// Each row's start page is a running sum of the earlier counts, beginning at 1:
				// counts 3, 2, 4 give start pages 1, 4, 6. The contents sheet itself is not
				// counted.
				int li_page = 1;
				for (int i = 0; i < la_titles.Count; i++) {
					int li_row = dw_printBatchTitle.InsertRow(0);
					dw_printBatchTitle.SetItemDouble(li_row, "no", i + 1);
					dw_printBatchTitle.SetItemString(li_row, "title", la_titles[i]);
					dw_printBatchTitle.SetItemDouble(li_row, "page", li_page);
					li_page += la_pages[i];
				}
				// A failed contents print only shows a warning; the queued printouts below still
				// run.
				try {
					dw_printBatchTitle.Print();
				} catch (Exception) {
					MessageBox.Show("프린터 연결 상태를 확인해주십시오.", is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}

			// Prints start only once every page count is known, and run in the order the branches
			// above queued them.
			foreach (MethodInvoker lm_print in la_prints)
				lm_print();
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
			object o = readInformation("budgetBaseMoney");
			// Any other stored amount, for example 1, returns false.
			return o == null || o == DBNull.Value || Convert.ToInt32(o) == 1000;
		}

		// zalveNixInformation 의 한 칸 (행이 없으면 null)
		static object readInformation(string as_column) {
			// Opens and closes its own connection on every call, apart from any form's connection.
			System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(is_cs);
			con.Open();
			System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("select " + as_column + " from zalveNixInformation" + is_postfix + " where noteid = ?", con);
			cmd.Parameters.AddWithValue("noteid", is_password);
			object o = cmd.ExecuteScalar();
			con.Close();
			return o;
		}

		// 단위 금액이 바뀌면 열린 예산서를 다시 읽습니다.
		public void reloadBudgetBase() {
			foreach (Form f in MdiChildren) {
				if (f is FormBudgetInput) ((FormBudgetInput)f).reload();
				else if (f is FormBudgetOutput) ((FormBudgetOutput)f).reload();
				else if (f is FormBudgetAddInput) ((FormBudgetAddInput)f).reload();
				else if (f is FormBudgetAddOutput) ((FormBudgetAddOutput)f).reload();
			}
		}

		// 세입 예산이 저장되면 저장한 화면 밖의 열린 세입 예산서를 다시 읽습니다.
		public void reloadBudgetIncome() {
			foreach (Form f in MdiChildren)
				if (f is FormBudgetInput && f != ActiveMdiChild) ((FormBudgetInput)f).reload();
		}

		// 세출 예산이 저장되면 저장한 화면 밖의 열린 세출 예산서를 다시 읽습니다.
		public void reloadBudgetOutput() {
			foreach (Form f in MdiChildren)
				if (f is FormBudgetOutput && f != ActiveMdiChild) ((FormBudgetOutput)f).reload();
		}

		public void reloadCharge() {
			foreach (Form f in MdiChildren) {
				if (f is FormChargeList) ((FormChargeList)f).reload();
				if (f is FormChargeMiniList) ((FormChargeMiniList)f).reload();
				if (f is FormChargeMonthList) ((FormChargeMonthList)f).reload();
				if (f is FormChargeMonthList2) ((FormChargeMonthList2)f).reload();
				if (f is FormChargeMonthList3) ((FormChargeMonthList3)f).reload();
				if (f is FormReportCharge) ((FormReportCharge)f).reload();
			}
		}

		public void reloadCharge34() {
			// Refreshes the same set of screens as reloadCharge.
			reloadCharge();
		}

		public void reloadPay() {
			foreach (Form f in MdiChildren) {
				if (f is FormPayList) ((FormPayList)f).reload();
				if (f is FormPayListSum) ((FormPayListSum)f).reload();
				if (f is FormPayYearDetail) ((FormPayYearDetail)f).reload();
			}
		}

		public void reloadGovAdd() {
			foreach (Form f in MdiChildren) if (f is FormGovAddList) ((FormGovAddList)f).reload();
		}

		public void checkClassSaved() {
			foreach (Form f in MdiChildren) if (f is FormChild) ((FormChild)f).reload();
		}

		public void menuItemBudgetIncome_Click(object sender, System.EventArgs e) {
			openChild(new FormBudgetInput(0));
		}

		public void menuItemBudgetOutput_Click(object sender, System.EventArgs e) {
			openChild(new FormBudgetOutput(1));
		}
	}
}
