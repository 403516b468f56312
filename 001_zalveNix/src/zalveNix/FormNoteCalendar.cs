namespace zalveNix
{
	/// <summary>
	/// 일정 달력입니다. (빠져 있던 화면: 현금 출납부의 "일정 달력" 툴바 단추가 엽니다.)
	/// </summary>
	public class FormNoteCalendar : System.Windows.Forms.Form
	{
		public FormNoteCalendar()
		{
			this.Text = "일정 달력";
			this.Controls.Add(new System.Windows.Forms.MonthCalendar());
		}
	}
}
