/*
 * Shows a fixed-size window that cannot be resized, whose list box holds the program's update
 * notes and whose footer labels show contact text built from FormZalveNixMain.is_ezTel and
 * is_ezTitle. The constructor calls InitializeComponent, which builds and places every control
 * once. The only click handlers it wires are the close button's and the consult button's. The
 * consult button tries to start a browser and then closes the form whether or not the launch
 * worked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Win32;

namespace zalveNix
{
    public class FormNotice : System.Windows.Forms.Form
	{
        private ListBox listBox1;
        private Button button1;
        private GroupBox groupBox2;
        private Label label6;
        private GroupBox groupBox3;
        private Label label1;
        private Label label3;
        private GroupBox groupBox4;
        private Label label9;
        private Label label2;
        private Label label4;
        private Label label5;
        private Label label7;
        private Label label8;
        private Button buttonLink;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label16;
        /// <summary>
        /// Nothing in InitializeComponent assigns this field, so it stays null and Dispose skips
        /// it.
        /// </summary>
        private	System.ComponentModel.Container components = null;

		public FormNotice()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();      
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true; base.Dispose still runs
			// in both cases, so the form's child controls and window handle are freed either way.
			if( disposing )
			{
				if( components != null )     
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormNotice));
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonLink = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.ItemHeight = 12;
            this.listBox1.Items.AddRange(new object[] {
            "",
            "[2011/10/10 업데이트]",
            "",
            "1. [통계] -> [필수 소진 계정의 세입/세출 현황] 이 추가되었습니다.",
            "",
            "",
            "",
            "[2011/10/06 업데이트]",
            "",
            "1. 통장 거래 내역을 불러올 때 현금 출납부의 적요와 비교하여 계정을 ",
            "  자동 설정합니다.",
            "",
            "2. 통장 거래 가져오기에서 적요 편집시 현금 출납부에 저장된 자료를 ",
            "  바탕으로 계정을 자동 검색합니다.",
            "",
            "3. 통장 거래 가져오기에 선택된 자료들의 계정을 일괄 설정 기능이 ",
            "  추가되었습니다.",
            "",
            "4. [환경설정] 에 [화면 상단에 메모 출력] 옵션이 추가되었습니다.",
            "",
            "  " + FormZalveNixMain.is_ezTitle + " 상단에 메모란을 부착해서 활용하실 수 있습니다.",
            "",
            "",
            "",
            "",
            "[2011/10/03 업데이트]",
            "",
            "1. 로그인 화면에 [서버에서 자료받기] 체크가 추가되었습니다.",
            "",
            "  실행시 [서버에서 자료받기] 버튼을 클릭할 필요없이 한번 체크해두시면 ",
            "  로그인 시 자동으로 자료를 받습니다.",
            "",
            "2. 아동 정보를 엑셀로 불러오기가 보완되었습니다",
            "",
            "",
            "",
            "",
            "[2011/09/20 업데이트]",
            "",
            "1. 은행 거래 가져오기시에 보육료 연동 설정을 할때 아동 미선택 옵션이 ",
            "  추가되었습니다",
            "",
            "",
            "",
            "",
            "[2011/08/23 업데이트]",
            "",
            "1. 통장 거래 가져오기에서 보육료 대장을 연동하여 생성하는 옵션이 ",
            " 추가되었습니다",
            "",
            " 통장 거래 가져오기를 한 후에 세입 계정을 선택 후 아동을 선택하시면 ",
            " 보육료 대장도 자동 생성됩니다.",
            "",
            "2. 통장 거래 가져오기에 전체 선택/해제가 추가되었으며, 구간 선택 옵션도 ",
            " 추가되었습니다.",
            "",
            " 구간 선택을 하시는 방법은 시작 지점의 자료의 등록란을 클릭후 종료 지점의 ",
            " 등록란에서 마우스를 놓으시면 해당 구간의 모든 자료들이 선택됩니다.",
            "",
            "3. 통장 거래 가져오기에서 삭제 버튼이 추가되었습니다.",
            "",
            "4. 아동 출석부에서 전체 출력시에 모든 아동을 출력하던 방식에서 각 반별로 ",
            " 분류하여 출력하는 방식으로 변경되었습니다.",
            "",
            "5. [설정] -> [급여 대장 양식 관리] 가 추가되었습니다.",
            "",
            "급여 대장의 양식을 기존 양식에서 원하시는 양식으로 이름을 변경하실 수 ",
            " 있습니다.",
            "",
            "",
            "",
            "",
            "[2011/07/26 업데이트]",
            "",
            "1. 종사자 정보에서 급여대장/결의서/출근부 등에서의 ",
            "  종사자 출력 순서를 설정할 수 있습니다.",
            "",
            "",
            "",
            "",
            "[2011/07/01 업데이트]",
            "",
            "1. 퇴직금 계산기에 [프린트] 버튼이 추가되었습니다.",
            "",
            "2. 년간 보육료 대장 출력 양식이 보완되었습니다.",
            "",
            "3. 월별 보육료 대장 출력 양식이 보완되었습니다.",
            "",
            "",
            "",
            "",
            "",
            "[2011/06/28 업데이트]",
            "",
            "1. 은행 엑셀 가져오기가 보완되었습니다.",
            "",
            "2. 수입 결의서 양식이 보완되었습니다.",
            "",
            "3. 지출 결의서 양식이 보완되었습니다.",
            "",
            "4. 보육료 입력이 보완되었습니다.",
            "",
            "5. 보육료 대장에서 각 구분별로 배경색상이 다르게 나타납니다.",
            "",
            "6. 급식비 계산이 보완되었습니다.",
            "",
            "7. 합계 시산표에 예산 출력/미출력 옵션이 추가되었습니다.",
            "",
            "8. 해야할 일 체크 리스트를 " + FormZalveNixMain.is_ezTitle + " 실행시 나오게 하는 옵션이 ",
            "  추가되었습니다.",
            "",
            "9. 해야할 일 체크 리스트 출력이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/06/17 업데이트]",
            "",
            "1. 월별 수익자 부담금 대장 출력 양식이 보완되었습니다.",
            "",
            "2. 연말 정산 영수증 출력 양식이 보완되었습니다.",
            "",
            "3. 결의서 미리보기가 보완되었습니다.",
            "",
            "4. 통장 거래 가져오기시 순서 조정이 보완되었습니다.",
            "",
            "",
            "",
            "[2011/05/09 업데이트]",
            "",
            "1. 보육료 기준이",
            "",
            "70% 초과, 70% 이하, 장애아, 다문화 등의 표현을",
            "일반아동, 영유아, 만5세, 장애아, 다문화 으로 변경되었습니다.",
            "",
            "",
            "",
            "[2011/04/28 업데이트]",
            "",
            "1. 보육료 관리에 관련된 메뉴들은 [보육료 대장] 메뉴에서 독립적으로 ",
            "  관리됩니다.",
            "",
            "2. [보육료 대장] 메뉴에 [미수납 보육료 대장] 메뉴가 추가되었습니다.",
            "",
            "3. [월별 특별 활동비 대장] 에서 직접 입력이 보완되었습니다.",
            "",
            "4. 총계정원장 엑셀 저장 양식이 보완되었습니다.",
            "",
            "5. 일괄 출력시에 현금 출납부의 총 증빙수를 출력합니다.",
            "",
            "6. 년간 보육료 대장에서 검색이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/04/18 업데이트]",
            "",
            "1. 일괄 출력시 페이지 번호가 출력됩니다.",
            "",
            "2. 2011 년 4 월에 고용 보험이 인상되어 고용 보험 요율이 보완되었습니다",
            "",
            "3. 보육료 작성이 보완되었습니다.",
            "",
            "",
            "",
            "* 2011 년부터 바뀐 보육료 기준은 아래와 같습니다.",
            "---------------------------------------------------------",
            "",
            "  . 소득하위 70% 초과",
            "  . 소득하위 70% 이하 (만 0 ~ 5 세아)",
            "  . 장애아",
            "  . 다문화",
            "",
            "아직 보육료 기준을 편집하지 않으신 분들은 [아동 정보] 에서 ",
            "설정하실 수 있습니다.",
            "",
            "",
            "",
            "",
            "",
            "[2011/04/05 업데이트]",
            "",
            "1. 특별 활동비 관련 보육료 대장과 영수증 관리가 보완되었습니다.",
            "",
            "2. 총계정원장(상세 계정별 현황) 출력이 보완되었습니다.",
            "",
            "3. 백업 방식을 종료 후 하드 디스크 백업을 종료 버튼 클릭시마다 ",
            "  하드 디스크 백업으로 변경되었습니다.",
            "",
            "4. 은행 거래 가져오기가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/03/31 업데이트]",
            "",
            "1. 4 월부터 재무회계 규칙에 2 개의 새로운 계정이 추가되었습니다.",
            "**************************************************************",
            "",
            "[세입] 112 특별활동비 수입 : 특별활동에 따른 수익자가 부담하는 비용",
            "[세출] 215 특별활동비 지출 : 특별활동에 따라 지출하는 비용",
            "",
            ".................................................................................",
            "",
            "               2011년도 추가된 계정 상세 안내 ",
            ".................................................................................",
            "",
            "",
            "[[[ 세입 항목 ]]]",
            "",
            "< 수익자부담금(111목) >",
            "",
            "가. 적용범위",
            "",
            "- 보육료 외에 기타 필요경비(단, 특별활동 비용은 제외)",
            "- 입소료, 현장학습비, 상해보험료 등 수익자가 별도로 부담해야 하는 경비",
            "",
            "나. 일반사항",
            "",
            "- 기타 필요경비는 시도지사가 정한 수납한도액을 준수하여 수납하여야 함",
            "- 보육료와 입소료, 현장학습비 등을 통합하여 수납하였을 경우에는 이를 ",
            "  항목별로 분리하여 입력(세입 111목은 세출 214목과 직접 연계)",
            "- 입소료：상해보험료, 체육복, 가방, 수첩, 명찰구입비 등",
            "",
            "",
            "< 특별활동비 수입(112목) >",
            "",
            "가. 적용범위",
            "",
            "- 외부강사에 의해 보육시설 내에서 이루어지는 프로그램",
            "- 특별활동에 따른 수익자가 별도로 부담해야 하는 경비",
            "",
            "나. 일반사항",
            "",
            "- 특별활동비는 시도지사가 정한 월별 총 특별활동 비용을 준수하여 ",
            "  수납하여야 함",
            "",
            "",
            "",
            "[[[ 세출 항목 ]]]",
            "",
            "< 수익자부담금지출(214목) >",
            "",
            "가. 적용범위",
            "",
            "- 상해보험료, 체육복, 가방, 현장학습비 등 수익자부담경비 지출",
            "",
            "나. 일반사항",
            "",
            "- 입소료：상해보험료, 체육복, 가방, 수첩, 명찰구입비 등",
            "- 현장학습비：현장학습에 소요되는 입장료,시설사용료,교통비,음료비 등",
            "- 기타 비용：보육시설운영위원회 또는 부모와의 협의를 통해 수납한 ",
            "  내역대로 집행",
            "",
            "",
            "< 특별활동비 지출(215목) >",
            "",
            "가. 적용범위",
            "",
            "- 외부강사에 의해 보육시설 내에서 이루어지는 프로그램",
            "- 특별활동에 따른 수익자가 별도로 부담해야 하는 경비",
            "",
            "나. 일반사항",
            "",
            "- 시도지사가 정한 특별활동 비용에 대한 부모와의 협의를 통해 수납한 ",
            "  내역대로 집행 ",
            "",
            "",
            "",
            "",
            "[2011/03/24 업데이트]",
            "",
            "1. 아동 정보에서 정렬 기준과 보조금 기준이 보완되었습니다.",
            "",
            "[아동 정보] 에서 아동들의 보조금 기준을 2011 년 기준으로 편집해주십시오.",
            "*******************************************************************************",
            "",
            "2. 현금 출납부에서 [간편 입력] 후 변경된 잔액을 바로 확인하도록 스크롤이 ",
            "  가장 아래로 이동합니다.",
            "",
            "3. 현금 출납부에서 보육료 작성시에 현금 출납부의 적요란을 자동 작성하지 ",
            "  않고, 직접 기입하실 수 있습니다.",
            "",
            "4. 현금 출납부에서 자료 위치를 아래/위로 조정시 화면 스크롤이 ",
            "  보완되었습니다.",
            "",
            "5. 총계정원장이 보완되었습니다.",
            "",
            "6. 월별 보육료 대장이 보완되었습니다.",
            "",
            "7. 아동 관리에서 원하시는 아동들을 선택 후 반, 보육료, 보조금 기준, ",
            "  입/퇴소 등을 일괄적으로 한번에 설정하실 수 있습니다.",
            "",
            "8. 일괄 출력시에 목차 출력을 빼는 옵션이 추가되었습니다.",
            "",
            "9. 문자 전송이 보완되었습니다.",
            "",
            "10. 문자 전송시에 전송을 원하는 아동들의 체크란을 마우스로 클릭한 ",
            "  상태에서 드래그하여 마우스를 놓으시면 자동으로 아동들이 선택됩니다.",
            "",
            "11. 총계정원장 (총괄) 에서 엑셀 저장이 보완되었습니다.",
            "",
            "12. 은행 거래 가져오기 보완되었습니다.",
            "",
            "13. 현금 출납부 프린트시 미리보기가 추가되었습니다.",
            "",
            "14. 급여 작성시 일자 선택이 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/03/09 업데이트]",
            "",
            "1. 은행 엑셀 가져오기가 보완되었습니다.",
            "",
            "2. 과목 전용 조서에서 추경 처리가 보완되었습니다.",
            "",
            "3. 아동 관리에 정렬 옵션이 추가되었습니다.",
            "",
            "4. 아동 관리에서 선택한 아동들의 상태를 일괄 조정할 수 있는 ",
            "  기능이 추가되었습니다",
            "",
            "",
            "",
            "",
            "[2011/02/28 업데이트]",
            "",
            "1. 신한 은행이 보완되었습니다",
            "",
            "신한 법인 계좌를 가져올 수 있으며, 신한 은행 홈페이지에서 ",
            "회원 가입 후 가져오시려는 계좌를 신한 은행 홈페이지에서 ",
            "빠른 조회 허용으로 등록하시면 됩니다.",
            "",
            "홈페이지에서 가입한 아이디와 암호만 등록하시면 ",
            "매번 인증서 입력할 필요없이 거래 내용을 가져옵니다.",
            "",
            "2. 총계정원장(계정별일괄출력)에 [하단에 총합계 출력] ",
            " 옵션이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/02/10 업데이트]",
            "",
            "1. 출석부에서 공휴일 체크가 보완되었습니다.",
            "",
            "2. 보육료 대장 출력이 보완되었습니다.",
            "",
            "3. 원천 징수 계산시 소득세에서 지방세가 제외됩니다.",
            "",
            "4. 보육료/수익자 부담금 영수증 출력에 전체 선택이 ",
            "  추가되었습니다.",
            "",
            "5. 일괄 출력이 보완되었습니다.",
            "",
            "6. 총계정원장 총괄과 계정 일괄 출력에서 배경색 설정이 ",
            "  추가되었습니다.",
            "",
            "",
            "",
            "",
            "",
            "[2011/02/08 업데이트]",
            "",
            "1. 총계정원장 (일괄 출력) 이 보완되었습니다.",
            "",
            "2. 현금 출납부에서 아래/위 이동이 보완되었으며, 그룹으로 ",
            "  한번에 이동할 수 있습니다.",
            "",
            "3. 일괄 출력에서 순서, 결의서 구분이 추가되고 보완되었습니다",
            "",
            "",
            "",
            "[2011/02/01 업데이트]",
            "",
            "1. 현금 출납부 바로 입력시에 월은 뺴고 일만 입력하시면 일자가",
            "  자동 완성됩니다.",
            "",
            "2. 현금 출납부 바로 입력시 잔액이 실시간 반영됩니다.",
            "",
            "3. 총계정원장 총괄에서 전체 계정 선택시 하단으로 누계 대신에",
            "  수입, 지출 총 누계와 잔액이 출력됩니다.",
            "",
            "4. 합계시산표를 한화면으로 축소해서 보기가 추가되었습니다.",
            "",
            "",
            "",
            "[2011/01/24 업데이트]",
            "",
            "1. 2011 년 4 대 보험과 간이세액표가 보완되었습니다.",
            "",
            "2. 총계정원장 출력과 엑셀 저장이 보완되었습니다.",
            "",
            "3. 합계 시산표에서 A4 1 장에 맞춤 출력이 추가되고, 전체 계정의 ",
            "  경우 하단에 수입과 지출 합계 그리고 잔액이 출력됩니다.",
            "",
            "4. 일괄 출력이 보완되었습니다.",
            "",
            "5. 현재 실행 메뉴가 추가되었습니다.",
            "",
            "6. 일괄 출력을 통해 결의서 출력시 페이지 수가 좌측 하단에 ",
            "  표시됩니다.",
            "",
            "7. 환경 설정에서 현금 출납부에 나타나는 출력 일자를 미출력으로 ",
            "  설정할 수 있습니다.",
            "",
            "",
            "",
            "",
            "[2011/01/10 업데이트]",
            "",
            "1. 하나 은행 가져오기가 보완되었습니다.",
            "",
            "2. 회계 보고시 이전 XML 파일들은 삭제됩니다.",
            "",
            "3. 합계시산표가 보완되었습니다.",
            "",
            "4. [보육료 작성] 시에 기본 날짜와 기본 구분을 미리 지정할 수 ",
            "   있습니다.",
            "",
            "5. [보육료 작성] 후 저장시에 기존 현금출납부와 합산할 수 있는 ",
            "   옵션이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2011/01/03 업데이트]",
            "",
            "1. [전자신고] -> [연말 정산 전자 신고] 가 추가되었습니다.",
            "",
            "2. 보육료 대장 양식이 기본의 [보육료 | 수익자부담금] 양식에서",
            "   [보육료 | 입소비 | 현장학습비 | 기타필요경비] 양식으로 ",
            "  '보육 통합 시스템' 의 보고 양식을 따릅니다.",
            "",
            "3. 증빙서 재배열시 세입/세출을 구분지어 영역별 재배열을 ",
            "  할 수 있습니다.",
            "",
            "4. 총계정원장의 엑셀 저장이 보완되었습니다.",
            "",
            "5. 총계정원장 (계정별 일괄 출력) 에서 전체 계정을 지원합니다.",
            "",
            "6. 현금출납부에서 마우스 드래그로 여러 자료들을 선택하실 수 ",
            "  있습니다. 시작 위치의 선택을 클릭후 마우스 드래그한 후 ",
            "  원하시는 지점에서 놓으면 선택 영역들이 일괄 지정됩니다.",
            "",
            "7. [통계] -> [월별 대차표] 가 추가되었습니다",
            "",
            "8. [통계] -> [합계 시산표] 가 추가되었습니다.",
            "",
            "9. 회계 보고시 몇달전 자료로도 선택하실 수 있습니다.",
            "",
            "10. 결산서의 엑셀 저장이 보완되었습니다.",
            "",
            "11. 지출 결의서 프린트시 뒷장 미출력 옵션이 추가되었습니다.",
            "",
            "12. 수입/지출 결의서 편집 후 저장 클릭할 필요없이 프린트를 ",
            "  클릭시 자동 저장되는 옵션이 추가되었습니다.",
            "",
            "13. [종사자관리] -> [퇴직금 계산기] 가 추가되었습니다.",
            "",
            "14. [업무] -> [어린이집 운영/노무 서식 관리]가 추가되었습니다.",
            "",
            "",
            "[2010/12/20 업데이트]",
            "",
            "1. 정부 보조금 명세서가 보완되었습니다.",
            "",
            "2. [환경 설정] 에서 [현금 출납부의 적요에 따라 엔터 입력시 ",
            "  여러줄 출력] 을 해제시에 현금 출납부의 모든 컬럼에서 ",
            "  엔터키만으로 다른 컬럼으로 자동으로 이동합니다. ",
            "",
            "3. 연말 정산 영수증의 제목란이 선택된 옵션에 따라 변경됩니다.",
            "",
            "4. 년도가 없는 엑셀 파일을 불러올때 년도를 자동 설정합니다.",
            "",
            "5. 가장 마지막 줄에서 금액 입력 후 엔터 누르면 자동으로 ",
            "  다음 줄에 신규란이 생성됩니다.",
            "",
            "",
            "",
            "",
            "[2010/12/03 업데이트]",
            "",
            "1. 보호자에게 바로 문자를 보낼 수 있습니다.",
            "",
            "  [업무] -> [보호자에게 문자 보내기] 를 통해 가능하며, ",
            "  [아동 정보] 에 등록된 보호자의 휴대 전화 번호를 ",
            "  가져와서 문자를 즉시 전송할 수 있습니다.",
            "",
            "2. 급여 관리가 보완되었습니다.",
            "",
            "3. 영수증 출력시 도장 설정이 보완되었습니다.",
            "",
            "4. 보육료 엑셀과 일반 엑셀을 불러올 때 반환금 자료에 대해 ",
            "  보완되었습니다.",
            "",
            "5. 지정 계정 년도별 통계가 보완되었습니다.",
            "",
            "6. 과목 전용 조서의 안내가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/11/15 업데이트]",
            "",
            "1. 아동 정보를 엑셀로 가져오기가 보완되었습니다.",
            "",
            "[2010/11/11 업데이트]",
            "",
            "1. 보고서에 [표지 (월별 목차) 출력] 메뉴가 추가되었습니다.",
            "",
            "[2010/11/10 업데이트]",
            "",
            "1. 현금 출납부의 목록에서 바로 입력시 탭키뿐 아니라 엔터키로 ",
            "  더욱 편리하게 각 컬럼을 이동할 수 있습니다.",
            "",
            "2. 농협 엑셀 가져오기가 보완되었습니다.",
            "",
            "3. 일괄 출력의 목차에 순번이 출력됩니다.",
            "",
            "4. 수입/지출 결의서 양식이 보완되었습니다.",
            "",
            "5. 정품 등록시 어린이집 이름을 바로 등록합니다.",
            "",
            "6. 아동 정보에 보육료 기준으로 [취업모] 가 추가되었습니다.",
            "",
            "7. 수입 결의서를 그룹해서 출력시 줄이 너무 길어질 경우 ",
            "  두 열로 출력됩니다.",
            "",
            "8. 종사자 정보의 자격증 사항이 보완되었습니다.",
            "",
            "9. 현금 출납부 엑셀 가져오기할때 계정명 자동 설정이 더욱 ",
            "  보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/10/22 업데이트]",
            "",
            "1. 세입/세출 예산서를 엑셀 파일에서 불러오기가 추가되었습니다.",
            "",
            "[세입/세출 예산서] 상단의 [엑셀 불러오기] 버튼을 클릭하셔서",
            "엑셀 파일을 " + FormZalveNixMain.is_ezTitle + "로 바로 불러오실 수 있습니다.",
            "",
            "",
            "",
            "[2010/10/14 업데이트]",
            "",
            "1. 세입 예산서 자동 산출이 보완되었습니다.",
            "",
            "2. 아동별 수납 현황이 추가되었습니다.",
            "",
            "",
            "",
            "[2010/10/11 업데이트]",
            "",
            "1. 급여 대장 정정시 현금 출납부 연동없이 급여 대장만 ",
            "   조정이 가능한 옵션이 추가되었습니다.",
            "",
            "2. 현금 출납부에서 급여 작성시 제수당, 직책급, 퇴직금이 ",
            "   해당 계정으로 자동 생성되는 옵션이 추가되었습니다.",
            "",
            "3. 은행 거래 가져오기가 보완되었습니다",
            "",
            "4. 종사자 정보에 퇴직금 계좌를 기입할 수 있습니다.",
            "",
            "5. 현금 출납부 바로 입력이 보완되었습니다.",
            "",
            "6. 통장 거래를 가져왔을때 자료를 분할하는 것을 지원합니다.",
            "",
            "7. 수입 결의서를 그룹시에도 상세 내역을 출력합니다.",
            "",
            "",
            "",
            "[2010/10/05 업데이트]",
            "",
            "1. 갑근세 신고, 지방세 신고 버튼이 추가되었습니다.",
            "",
            "2. 연말 정산 영수증의 사용 목적 관리가 추가되었습니다.",
            "",
            "",
            "",
            "[2010/09/30 업데이트]",
            "",
            "1. 증빙서 재배열시 구간을 설정할 수 있습니다.",
            "",
            "",
            "",
            "[2010/09/16 업데이트]",
            "",
            "1. [현금출납부] 의 [현금 출납부 바로 작성] 이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/09/15 업데이트]",
            "",
            "1. 현금 출납부 상단에 [현금 출납부 바로 작성] 버튼이 ",
            "   추가되었습니다.",
            "",
            "   바로 작성을 클릭하시면 마치 엑셀처럼 화면상에다가 ",
            "   직접 입력 후 [저장] 하시면 입력된 내용들이 일괄 저장됩니다.",
            "",
            "2. 현금 출납부의 적요란이 2 칸 이상인 경우 여백 조정과 ",
            "   총계정원장 일괄 출력이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/09/10 업데이트]",
            "",
            "1. 수업료 대장 삭제/정정시 현금 출납부와 별도로  ",
            "  관리하는 옵션이 추가되었습니다.",
            "",
            "2. 현금 출납부 저장시 안내 메시지 확인 없이 바로 다음 ",
            "  입력 위치로 이동합니다.",
            "",
            "3. 세입/세출 결산서에서 년간 결산 외에 월 구간이 추가되어 ",
            "  특정 범위별로 결산이 가능합니다.",
            "",
            "4. 회계 보고 파일명앞에 어린이집 이름과 월을 명시합니다.",
            "",
            "",
            "",
            "",
            "[2010/09/05 업데이트]",
            "",
            "1. 보육료 대장 입력시 현금출납부와 비연동으로 보육료만 ",
            "  작성이 가능하도록 옵션이 추가되었습니다.",
            "",
            "2. 정부 보조금 명세서가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/08/30 업데이트]",
            "",
            "1. 현금 출납부 입력시 달력 외에 날짜를 직접 조정할 수 ",
            "   있습니다.",
            "",
            "2. 각 메뉴 제목과 현금 출납부, 총계정원장, 결의서 출력이",
            "  보완되었습니다.",
            "",
            "3. 총계정원장에서 인쇄시, 다음 페이지로 넘어갈때 ",
            "  이전 페이지의 최하단에 밑줄이 출력됩니다.",
            "",
            "",
            "",
            "[2010/08/05 업데이트]",
            "",
            "1. 일부 은행의 홈페이지 개편으로 엑셀 가져오기가 ",
            "  보완되었습니다.",
            "",
            "2. 결의서 출력시 같은 날짜, 같은 계정을 그룹지어 ",
            "  출력하는 옵션이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/07/23 업데이트]",
            "",
            "1. 현금 출납부 작성 화면이 보완되었습니다.",
            "",
            "2. 월별 보육료 수입 대장에서 [추가] 를 클릭하여 ",
            "  보육료만 보육료 대장에 따로 입력할 수 있습니다.",
            "",
            "3. 보육료 자동 등록이 보완되었습니다.",
            "",
            "4. 통장 거래 가져오기가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/07/15 업데이트]",
            "",
            "1. " + FormZalveNixMain.is_ezTitle + " 디자인이 교체되고 다중 문서 모드를 지원합니다.",
            "",
            "2. 반환금 입력시 년/월 선택 후 반환하신 날짜와 금액만 ",
            "  입력 후 저장하시면 됩니다.",
            "",
            "3. 국민은행 법인 엑셀이 보완되었습니다.",
            "",
            "4. 결의서 출력이 보완되었습니다.",
            "",
            "5. 현금 출납부 출력이 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/07/01 업데이트]",
            "",
            "1. 수협 엑셀 파일 가져오기가 보완되었습니다.",
            "",
            "2. 도장 설정과 수입 결의서 제목이 보완되었습니다.",
            "",
            "3. 총계정원장 일괄 출력이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/06/23 업데이트]",
            "",
            "1. 현금 출납부와 결의서 출력시 증빙서 번호가 순차적이지 ",
            "   않은 경우 안내문이 출력됩니다.",
            "",
            "2. 총계정원장 총괄에서 남은 예산액을 출력할 수 있는 옵션이 ",
            "   추가되었습니다.",
            "",
            "3. 총계정원장 일괄 출력에서 해당 계정에 결산이 없을 경우에 ",
            "   합계금과 누계, 잔액을 출력합니다.",
            "",
            "",
            "(7 월 30 일 업데이트 예정)",
            "",
            "* 디자인과 인터페이스 교체",
            "* 현금출납부 입력 방식을 더욱 개선",
            "* 더 간단한 반환금 관리 지원",
            "* 보육료 대장의 칸수를 임의로 조정하며 더 편리하게 관리 가능",
            "",
            "",
            "",
            "[2010/06/14 업데이트]",
            "",
            "1. [통장/거래 가져오기] 전북은행과 하나은행의 엑셀이 ",
            "   보완되었습니다.",
            "",
            "2. [현금출납부] 와 [총계정원장] 에서 한줄 또는 여러줄 출력 ",
            "   옵션이 보완되었습니다.",
            "",
            "3. [현금출납부] 를 프린트시 중간에 증빙서 번호가 비어있을 ",
            "   경우 안내문이 출력됩니다.",
            "",
            "",
            "",
            "",
            "[2010/05/30 업데이트]",
            "",
            "1. 일괄 출력이 보완되었습니다.",
            "",
            "2. 엑셀로 현금 출납부 가져오기가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/04/30 업데이트]",
            "",
            "1. 반납 결의서의 비고가 보완되었습니다.",
            "",
            "2. 품의서의 도장 설정이 보완되었습니다.",
            "",
            "3. 외환은행 가져오기가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/04/20 업데이트]",
            "",
            "1. 보육료 자동 등록이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/04/14 업데이트]",
            "",
            "1. 서버 전송이 보완되었습니다.",
            "",
            "2. 보육료 자동 등록이 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/04/08 업데이트]",
            "",
            "1. 서버 전송 시간이 단축되었습니다. ",
            "",
            "서버 전송 시간 단축을 위해 프레임워크 2.0 을 설치하여야",
            "하며 서버 전송시 프레임워크 2.0 설치에 대한",
            "안내문이 출력되며 즉시 설치가 진행됩니다.",
            "",
            "2. [총계정원장 계정별 현황] 엑셀 저장시 폰트가 ",
            "   보완되었습니다.",
            "",
            "3. [종사자별 급여 명세서] 를 기존의 한 달 기준 ",
            "  방식에서 시작월과 종료 월을 지정하여 한번에 ",
            "  여러 달을 출력할 수 있습니다.",
            "",
            "4. [보육료 대장] 에 정렬 옵션이 추가되었습니다",
            "",
            "5. [년간 보육료 대장] 출력이 보완되었습니다.",
            "",
            "6. [정부 보조금 명세서] 가 보완되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/04/01 업데이트]",
            "",
            "1. [일괄 출력] 이 추가되었습니다.",
            "",
            "상단에 있는 아이콘들중 [일괄 출력] 을 클릭하시면 ",
            "한달동안의 장부 내용들을 모두 일괄로 출력하실 ",
            "수 있습니다.",
            "",
            "2. [보육료 대장 자동 등록] 이 추가되었습니다.",
            "",
            "현금 출납부 상단의 [보육료 자동 등록] 버튼을 클릭하시면 ",
            "됩니다. 보육 통합 정보 시스템에서 바우처 카드에 대한 ",
            "엑셀 파일을 받으셔서 [보육료 자동 등록] 으로 읽어오시면 ",
            "보육료가 자동으로 정리됩니다.",
            "",
            "3. 총계정원장 출력 순서가 조정되었습니다.",
            "",
            "",
            "",
            "[2010/03/24 업데이트]",
            "",
            "1. 국민 은행 가져오기가 보완되었습니다.",
            "",
            "",
            "",
            "[2010/03/10 업데이트]",
            "",
            "1. 총계정원장의 집행율 출력이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/02/17 업데이트]",
            "",
            "1. 은행 거래 가져오기가 보완되었습니다.",
            "",
            "2. 로그인 화면에서 서버에 올려둔 자료 내려 받기가 ",
            "   추가되었습니다.",
            "",
            "3. 환경 설정에 수입/지출 결의서의 도장란을 3 칸으로 ",
            "   설정하는 옵션이 추가되었습니다.",
            "",
            "",
            "",
            "",
            "[2010/02/08 업데이트]",
            "",
            "1. 관항목 관리와 추경 초기화가 보완되었습니다.",
            "",
            "",
            "",
            "[2010/01/22 업데이트]",
            "",
            "1. 건강보험과 요양보험이 인상되어 요율이 변경되었습니다.",
            "",
            "건강보험료       :  2009년 : 5.08 %  -> 2010년 : 5.33%",
            "장기요양보험료 :  2009년 : 4.78 %  -> 2010년 : 6.55% ",
            "",
            "2010 년 간이 세액표는 2 월달에 국세청 발표 예정으로",
            "2 월달 업데이트에서 간이 세액표가 교체됩니다.",
            "",
            "",
            "",
            "[2010/01/14 업데이트]",
            "",
            "1. 예산 별첨이 보완되었습니다.",
            "",
            "",
            "",
            "[2010/01/11 업데이트]",
            "",
            "1. 입소 신청서의 소속반이 보완되었습니다.",
            "",
            ".......................................................................................",
            "",
            "2. 2010 년 표준 세입 관항목이 변경되었습니다. ",
            "",
            "  보육통합정보시스템 기준으로 2010 어린이집",
            "  회계 규칙 표준이 변경되었습니다.",
            "........................................................................................",
            "",
            "  2010 년 1 월부터는 바뀐 관항목으로 관리가 됩니다.",
            "  2009 년 결산을 위해 이전 관항목이 필요하신 경우 ",
            "  고객센터로 문의주십시오.",
            "",
            "3. 이전에 작성된 2010 년 예산이 새로운 계정으로 ",
            "  자동 변환되어 편성됩니다.",
            "",
            "",
            "",
            "[2010/01/05 업데이트]",
            "",
            "1. 예산 관리 관련하여 보완되었습니다.",
            "",
            "2. 정부 보조금 명세서가 보완되었습니다.",
            "",
            "",
            "",
            "[2010/01/03 업데이트]",
            "",
            "1. 추경 예산 자동 계산이 추가되었습니다. 당월까지의 ",
            "   누적 세입과 세출을 바탕으로 예산을 추정할 수 있습니다.",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "* 2010 년 이전 업데이트는 홈페이지의 공지 사항을 참고해주십시오"});
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(441, 484);
            this.listBox1.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Location = new System.Drawing.Point(229, 509);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(212, 46);
            this.button1.TabIndex = 8;
            this.button1.Text = "공지사항 닫기";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.groupBox2.Location = new System.Drawing.Point(11, 623);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(317, 284);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "주요 공지사항";
            this.groupBox2.Visible = false;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label6.Location = new System.Drawing.Point(14, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(268, 36);
            this.label6.TabIndex = 6;
            this.label6.Text = "2010 년 어린이집 회계 기준 2010 년 1 월부터 관항목 계정이 바뀌었습니다.";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(547, 395);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(264, 116);
            this.groupBox3.TabIndex = 16;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = " 유리트 유치원장부 안내";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(17, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(225, 31);
            this.label9.TabIndex = 3;
            this.label9.Text = "유치원 장부도 쉽고 간편하게 해결할 수 있습니다. ";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label3.Location = new System.Drawing.Point(19, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(237, 17);
            this.label3.TabIndex = 2;
            this.label3.Text = "고객센터 : " + FormZalveNixMain.is_ezTel + "";
            // 
            // label1
            // 
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(446, 628);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "어린이 이동식 간이책상 (1,500 원)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.buttonLink);
            this.groupBox4.Location = new System.Drawing.Point(829, 238);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(264, 363);
            this.groupBox4.TabIndex = 17;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = " 퇴직 적립금 프로그램 신청 안내";
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(31, 250);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(202, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "직접 내방하여 자세히 설명드립니다";
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(32, 269);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(191, 19);
            this.label10.TabIndex = 19;
            this.label10.Text = "- 교보생명 VIP 법인 지점 -";
            this.label10.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label11.Location = new System.Drawing.Point(26, 237);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(209, 61);
            this.label11.TabIndex = 20;
            this.label11.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(727, 714);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(216, 23);
            this.label7.TabIndex = 6;
            this.label7.Text = "직접 내방하여 자세히 설명드립니다.";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label5.Location = new System.Drawing.Point(24, 170);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(216, 48);
            this.label5.TabIndex = 5;
            this.label5.Text = "2010 년 12 월부터 4 인 이하 사업장에서도 근로자 퇴직 급여 보장법 시행령 개정안을 2010 년 6 월 23 일 입법";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label4.Location = new System.Drawing.Point(26, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(209, 37);
            this.label4.TabIndex = 4;
            this.label4.Text = "교보생명 퇴직적립금 프로그램";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(26, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(209, 80);
            this.label2.TabIndex = 3;
            // 
            // buttonLink
            // 
            this.buttonLink.BackColor = System.Drawing.Color.Tomato;
            this.buttonLink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonLink.ForeColor = System.Drawing.Color.White;
            this.buttonLink.Location = new System.Drawing.Point(26, 306);
            this.buttonLink.Name = "buttonLink";
            this.buttonLink.Size = new System.Drawing.Size(209, 27);
            this.buttonLink.TabIndex = 18;
            this.buttonLink.Text = "무료 상담 신청하기";
            this.buttonLink.Click += new System.EventHandler(this.buttonLink_Click);
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Gainsboro;
            this.label12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label12.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(0, 510);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(228, 46);
            this.label12.TabIndex = 4;
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Gainsboro;
            this.label13.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(6, 517);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(137, 17);
            this.label13.TabIndex = 18;
            this.label13.Text = "고객센터 : " + FormZalveNixMain.is_ezTel + "";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.Color.Gainsboro;
            this.label14.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(7, 536);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(173, 16);
            this.label14.TabIndex = 19;
            this.label14.Text = "홈페이지 : www.ledger-app.example";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Silver;
            this.label16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label16.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(0, 485);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(443, 24);
            this.label16.TabIndex = 21;
            this.label16.Text = "어린이집 기장 대행과 유치원 장부도 지원하고 있습니다 (문의 : " + FormZalveNixMain.is_ezTel + ")";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormNotice
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(441, 555);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.listBox1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(457, 593);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(457, 593);
            this.Name = "FormNotice";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "" + FormZalveNixMain.is_ezTitle + " 공지사항";
            this.Load += new System.EventHandler(this.FormNotice_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Closes the notice window; the form keeps no settings or state that would need saving
        /// first.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The Load event is wired to this handler, but it is empty, so the form shows exactly what
        /// InitializeComponent set.
        /// </summary>
        private void FormNotice_Load(object sender, System.EventArgs e)
        {
        }

        private void buttonHWP_Click(object sender, System.EventArgs e)
        {
            try
            {
                Process pp;
                pp = new Process();
                pp.StartInfo.FileName = "iexplore";
                pp.StartInfo.Arguments = "http://www.ledger-vendor.example/zalvenix/zalveNixGuide.hwp";
                pp.StartInfo.CreateNoWindow = true;
                pp.Start();
            }
            catch (Exception e1)
            {
                MessageBox.Show("현재 윈도우 설정에서 익스플러어를 바로 실행하는데 문제가 있습니다.\r\n\r\nhttp://www.ledger-vendor.example/zalvenix/zalveNixGuide.hwp 사이트로 바로 접속해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void buttonMSword_Click(object sender, System.EventArgs e)
        {
            try
            {
                Process pp;
                pp = new Process();
                pp.StartInfo.FileName = "iexplore";
                pp.StartInfo.Arguments = "http://www.ledger-vendor.example/zalvenix/zalveNixGuide.doc";
                pp.StartInfo.CreateNoWindow = true;
                pp.Start();
            }
            catch (Exception e1)
            {
                MessageBox.Show("현재 윈도우 설정에서 익스플러어를 바로 실행하는데 문제가 있습니다.\r\n\r\nhttp://www.ledger-vendor.example/zalvenix/zalveNixGuide.doc 사이트로 바로 접속해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Starts the browser by executable name with the consult page as its argument. If Start
        /// throws, for example when the executable cannot be found, the catch shows the page
        /// address so the user can open it by hand.
        /// </summary>
        private void buttonLink_Click(object sender, EventArgs e)
        {
            try
            {
                Process pp;
                pp = new Process();
                pp.StartInfo.FileName = "iexplore";
                pp.StartInfo.Arguments = "http://ledger-vendor.example/insurance/consult.htm";
                pp.StartInfo.CreateNoWindow = true;
                pp.Start();
            }
            catch (Exception e1)
            {
                MessageBox.Show("현재 윈도우 설정에서 익스플러어를 바로 실행하는데 문제가 있습니다.\r\n\r\nhttp://ledger-vendor.example/insurance/consult.htm 사이트로 바로 접속해주십시오.", FormZalveNixMain.is_ezTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Reached after both the success path and the failure path, so the notice closes even
            // when the browser failed to start.
            this.Close();
        }
	}
}
