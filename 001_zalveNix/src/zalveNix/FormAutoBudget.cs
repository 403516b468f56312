/*
 * Shows a 100-row DataWindow grid where each row builds one budget item from up to four amounts
 * joined by +, -, X, ÷ or %, and hands the grand total and a text breakdown back to the code that
 * opened the form. The constructor takes a code, a display name and an earlier breakdown text. On
 * Load that text is split into lines, and each "title : amount unit op amount unit ... = total 원"
 * line is parsed into one row with checkNumber and checkCalculCode. calculMoney recomputes every
 * row total and the window title after Load and after each edit. The apply label rebuilds the
 * breakdown with setText in the same format Load reads, sets the saved flag and closes; the caller
 * then reads checkSave, getBudget and getText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace zalveNix
{
	public class FormAutoBudget : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelOK;
		private System.Windows.Forms.Label labelCancel;
		private Sybase.DataWindow.DataWindowControl dw_list;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set only by the apply handler, so checkSave stays false after the cancel label or the
		/// window's close box.
		/// </summary>
		bool ib_saved = false;
		/// <summary>
		/// Breakdown text built by setText; it stays empty unless apply was clicked.
		/// </summary>
		string is_text = "";
		string is_code = "";
		string is_codeName = "";
		/// <summary>
		/// Sum of all row totals, refreshed by calculMoney and returned rounded by getBudget.
		/// </summary>
		double idb_totalMoney = 0;
		/// <summary>
		/// Earlier breakdown text from the caller. It is parsed only in the Load handler.
		/// </summary>
		string is_data = "";

		/// <summary>
		/// as_data may be empty, and then the grid starts with 100 blank rows. The title shows 0
		/// until Load runs calculMoney.
		/// </summary>
		public FormAutoBudget(string as_code, string as_text, string as_data)
		{
			InitializeComponent();
			string ls_appPath = Application.StartupPath;
			// Replaces the designer's library path with zalvenix.pbl beside the executable.
			dw_list.LibraryList = ls_appPath + @"\zalvenix.pbl";
			dw_list.DataWindowObject = "dw_auto_budget";
			is_codeName = as_text;
			is_code = as_code;
			this.Text = is_codeName+"("+ is_code+") 예산 = 0 원";
			is_data = as_data;
		}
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
		/// <summary>
		/// Designer layout of the grid and the two clickable labels. Minimum and maximum size are
		/// equal, so the form cannot be resized. Load, the labels' Click and the grid's three
		/// events are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormAutoBudget));
			this.labelOK = new System.Windows.Forms.Label();
			this.labelCancel = new System.Windows.Forms.Label();
			this.dw_list = new Sybase.DataWindow.DataWindowControl();
			this.SuspendLayout();
			// 
			// labelOK
			// 
			this.labelOK.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelOK.Image = ((System.Drawing.Image)(resources.GetObject("labelOK.Image")));
			this.labelOK.Location = new System.Drawing.Point(709, 359);
			this.labelOK.Name = "labelOK";
			this.labelOK.Size = new System.Drawing.Size(70, 20);
			this.labelOK.TabIndex = 1;
			this.labelOK.Text = "적  용";
			this.labelOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelOK.Click += new System.EventHandler(this.labelOK_Click);
			// 
			// labelCancel
			// 
			this.labelCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelCancel.Image = ((System.Drawing.Image)(resources.GetObject("labelCancel.Image")));
			this.labelCancel.Location = new System.Drawing.Point(789, 359);
			this.labelCancel.Name = "labelCancel";
			this.labelCancel.Size = new System.Drawing.Size(70, 20);
			this.labelCancel.TabIndex = 2;
			this.labelCancel.Text = "취  소";
			this.labelCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelCancel.Click += new System.EventHandler(this.labelCancel_Click);
			// 
			// dw_list
			// 
			this.dw_list.DataWindowObject = "dw_auto_budget";
			this.dw_list.LibraryList = "E:\\Project\\obsatec 유치원장부\\code\\lanrerelKindergartenMain\\bin\\Debug\\lanrerelKindergartenMain" +
				".pbl";
			this.dw_list.Location = new System.Drawing.Point(0, 0);
			this.dw_list.Name = "dw_list";
			this.dw_list.ScrollBars = Sybase.DataWindow.DataWindowScrollBars.Vertical;
			this.dw_list.Size = new System.Drawing.Size(866, 352);
			this.dw_list.TabIndex = 0;
			this.dw_list.Text = "dataWindowControl1";
			this.dw_list.ItemFocusChanged += new Sybase.DataWindow.ItemFocusChangedEventHandler(this.dw_list_ItemFocusChanged);
			this.dw_list.EditChanged += new Sybase.DataWindow.EditChangedEventHandler(this.dw_list_EditChanged);
			this.dw_list.ItemChanged += new Sybase.DataWindow.ItemChangedEventHandler(this.dw_list_ItemChanged);
			// 
			// FormAutoBudget
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(866, 386);
			this.Controls.Add(this.labelCancel);
			this.Controls.Add(this.labelOK);
			this.Controls.Add(this.dw_list);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(882, 424);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(882, 424);
			this.Name = "FormAutoBudget";
			this.ShowInTaskbar = false;
			this.Text = "예산 자동 계산";
			this.Load += new System.EventHandler(this.FormAutoBudget_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Closes without touching ib_saved or is_text, so the caller sees checkSave false and an
		/// empty getText.
		/// </summary>
		private void labelCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// AcceptText commits the cell still being edited. calculMoney must run before setText,
		/// because setText lists only rows whose totalmoney is nonzero and prints those totals.
		/// </summary>
		private void labelOK_Click(object sender, System.EventArgs e)
		{
			dw_list.AcceptText();
			calculMoney();
			setText();
			ib_saved = true;
			this.Close();
		}

		private void dw_list_ItemChanged(object sender, Sybase.DataWindow.ItemChangedEventArgs e)
		{
			
		}
		/// <summary>
		/// Evaluates each row strictly left to right with no precedence: money1, then b_cal1 with
		/// money2, b_cal2 with money3, b_cal3 with money4. A term is applied only while it and
		/// every earlier amount are nonzero, so a zero amount ends the chain. For example 3,000 X
		/// 20 % 10 gives 60,000, then 6,000. The result overwrites totalmoney, including any total
		/// read from the breakdown text.
		/// </summary>
		private void calculMoney()
		{
			dw_list.AcceptText();
			idb_totalMoney = 0;
			double ld_calTotal = 0;
			// Rows 1 to 100 match the 100 rows inserted on Load; DataWindow rows are 1-based.
			for(int i=1; i<101; i++)
			{
				ld_calTotal = 0;
				// A zero first amount makes the row total 0, whatever the later columns hold.
				if(dw_list.GetItemDouble(i,"b_money1") != 0)
				{
					ld_calTotal = dw_list.GetItemDouble(i,"b_money1");
					if(dw_list.GetItemDouble(i,"b_money2") != 0)
					{
						if(dw_list.GetItemString(i,"b_cal1") == "+")
						{
							ld_calTotal += dw_list.GetItemDouble(i,"b_money2");
						}
						else if(dw_list.GetItemString(i,"b_cal1") == "-")
						{
							ld_calTotal -= dw_list.GetItemDouble(i,"b_money2");
						}
						else if(dw_list.GetItemString(i,"b_cal1") == "X")
						{
							ld_calTotal *= dw_list.GetItemDouble(i,"b_money2");
						}
						else if(dw_list.GetItemString(i,"b_cal1") == "÷")
						{
							// The nonzero check on b_money2 means this never divides by zero; the
							// same holds for the later ÷ branches.
							ld_calTotal /= dw_list.GetItemDouble(i,"b_money2");
						}
						else if(dw_list.GetItemString(i,"b_cal1") == "%")
						{
							// % takes a percentage of the running value, so 50,000 % 10 gives
							// 5,000.
							ld_calTotal = ld_calTotal * dw_list.GetItemDouble(i,"b_money2") / 100;
						}
						if(dw_list.GetItemDouble(i,"b_money3") != 0)
						{
							if(dw_list.GetItemString(i,"b_cal2") == "+")
							{
								ld_calTotal += dw_list.GetItemDouble(i,"b_money3");
							}
							else if(dw_list.GetItemString(i,"b_cal2") == "-")
							{
								ld_calTotal -= dw_list.GetItemDouble(i,"b_money3");
							}
							else if(dw_list.GetItemString(i,"b_cal2") == "X")
							{
								ld_calTotal *= dw_list.GetItemDouble(i,"b_money3");
							}
							else if(dw_list.GetItemString(i,"b_cal2") == "÷")
							{
								ld_calTotal /= dw_list.GetItemDouble(i,"b_money3");
							}
							else if(dw_list.GetItemString(i,"b_cal2") == "%")
							{
								ld_calTotal = ld_calTotal * dw_list.GetItemDouble(i,"b_money3") / 100;
							}
							if(dw_list.GetItemDouble(i,"b_money4") != 0)
							{
								if(dw_list.GetItemString(i,"b_cal3") == "+")
								{
									ld_calTotal += dw_list.GetItemDouble(i,"b_money4");
								}
								else if(dw_list.GetItemString(i,"b_cal3") == "-")
								{
									ld_calTotal -= dw_list.GetItemDouble(i,"b_money4");
								}
								else if(dw_list.GetItemString(i,"b_cal3") == "X")
								{
									ld_calTotal *= dw_list.GetItemDouble(i,"b_money4");
								}
								else if(dw_list.GetItemString(i,"b_cal3") == "÷")
								{
									ld_calTotal /= dw_list.GetItemDouble(i,"b_money4");
								}
								else if(dw_list.GetItemString(i,"b_cal3") == "%")
								{
									ld_calTotal = ld_calTotal * dw_list.GetItemDouble(i,"b_money4") / 100;
								}
							}
						}
					}
				}
				dw_list.SetItemDouble(i,"totalmoney",ld_calTotal);
				idb_totalMoney += ld_calTotal;
			}
			// The "n" format adds group separators and, by default, two decimals, which the
			// Substring cuts off, so 1,234,567.00 shows as 1,234,567. Only the display is
			// shortened; idb_totalMoney keeps its fraction.
			string ls_total = idb_totalMoney.ToString("n");
			ls_total = ls_total.Substring(0,ls_total.Length-3);
			this.Text = is_codeName+"("+ is_code+") 예산 = "+ls_total+" 원";
		}
		
		/// <summary>
		/// Appends 100 empty rows, parses any saved breakdown into them, then recalculates.
		/// </summary>
		private void FormAutoBudget_Load(object sender, System.EventArgs e)
		{
			for(int i=0; i<100;i++)
			{
				// InsertRow(0) appends at the end, so the rows are numbered 1 to 100.
				dw_list.InsertRow(0);
			}
			if(is_data.Trim() != "")
			{
				// An exception escaping the parse, such as a Substring with a negative length,
				// stops parsing and shows the warning. Rows filled before that point keep their
				// values.
				try
				{
					List<string> ll_data = new List<string>();
					int li_endPos = 1;
				
					int li_startPos = 0;
				
					// Splits is_data on CRLF. When no further CRLF is found, the remainder becomes
					// the last line and li_endPos equals the length, which ends the loop. A
					// trailing CRLF adds one empty line, which fails number conversion and is
					// skipped.
					while(li_endPos > 0 && li_endPos < is_data.Length -1)
					{
						li_endPos = is_data.IndexOf("\r\n",li_startPos);
						if(li_endPos < 0)
						{
							li_endPos = is_data.Length;
						}
						ll_data.Add(is_data.Substring(li_startPos,li_endPos-li_startPos));
						li_startPos = li_endPos + 2;
					}
				
					string ls_data = "";
					int li_row = 0;
					string ls_temp = "";
					int li_money = 0;
					// Trace for '급식비 : 3,000 원 X 20 일 = 60,000 원': the colon at 4 gives the title
					// 급식비. checkNumber ends at the space at 11, so 3000 becomes b_money1.
					// checkCalculCode finds X at 14, so 원 becomes b_gubun1 and X becomes b_cal1.
					// Then 20 and 일 fill b_money2 and b_gubun2. The = at 21 sends 60,000 into
					// totalmoney.
					for(int j=0; j<ll_data.Count; j++)
					{
						ls_data = ll_data[j].ToString();
                        li_endPos = 0;
                        li_startPos = 0;
                        li_money = 0;
                        ls_temp = "";
                        li_endPos = ls_data.IndexOf(":",li_endPos);
						// With no colon, or a colon at index 0, li_row is not advanced, so the
						// line's values overwrite the previous row's columns.
						if(li_endPos > 0)
						{
							li_row ++;
							ls_temp = ls_data.Substring(0,li_endPos).Trim();
							dw_list.SetItemString(li_row,"btitle",ls_temp);
						}
						li_startPos = li_endPos;
						// The returned index is the number's last character or its ending space,
						// so the Substring spans from just after the colon through it. If the line
						// ends inside the number, -1 comes back and, when a colon was found, the
						// negative length throws into the outer catch.
						li_endPos = checkNumber(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),li_endPos);
						ls_temp = ls_data.Substring(li_startPos + 1, li_endPos - li_startPos);
                        try
                        {
                            li_money = Convert.ToInt32(ls_temp.Replace(",", "").Trim());
                        }
                        catch (Exception)
                        {
                            // A non-numeric or out-of-int-range amount skips the rest of the line;
                            // columns already set for this row stay.
                            continue;
                        }
						dw_list.SetItemDouble(li_row,"b_money1",li_money);
						li_startPos = li_endPos;
						// Passing the index just after the number makes the result an index into
						// the whole line. -1, when no operator follows, ends this line's parsing.
						li_endPos = checkCalculCode(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),(li_endPos + 1));
						if(li_endPos >= 0)
						{
							// The unit is the text between the number and the operator, with its
							// spaces removed.
							ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
							dw_list.SetItemString(li_row,"b_gubun1",ls_temp);
						
							li_startPos = li_endPos;
							li_endPos = li_startPos + 1;
							ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
							// = ends the terms: the text up to the next 원, without spaces and
							// commas, becomes the row total, or 0 if it does not convert. With no
							// 원 after it, IndexOf gives -1 and the Substring throws into the outer
							// catch.
							if(ls_temp == "=")
							{
								li_startPos = li_endPos;
								li_endPos = ls_data.IndexOf("원",li_endPos);
								ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","").Replace("=","").Replace("원","").Replace(",","");
								try
								{
									li_money = Convert.ToInt32(ls_temp);
								}
								catch(Exception )
								{
									li_money = 0;
								}
							
								dw_list.SetItemDouble(li_row,"totalmoney",li_money);
							}
							else
							{
								// Any operator other than = is stored here, and the number and
								// unit steps repeat for b_money2 and b_gubun2.
								dw_list.SetItemString(li_row,"b_cal1",ls_temp);

								li_startPos = li_endPos;
								li_endPos = checkNumber(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),li_endPos);

								ls_temp = ls_data.Substring(li_startPos + 1, li_endPos - li_startPos);
                                try
                                {
                                    li_money = Convert.ToInt32(ls_temp.Replace(",", "").Trim());
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
								dw_list.SetItemDouble(li_row,"b_money2",li_money);
							
								li_startPos = li_endPos;
								li_endPos = checkCalculCode(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),(li_endPos + 1));
								if(li_endPos >= 0)
								{
									ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
									dw_list.SetItemString(li_row,"b_gubun2",ls_temp);
								
									li_startPos = li_endPos;
									li_endPos = li_startPos + 1;
									ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
									if(ls_temp == "=")
									{
										li_startPos = li_endPos;
										li_endPos = ls_data.IndexOf("원",li_endPos);
										ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","").Replace("=","").Replace("원","").Replace(",","");
										try
										{
											li_money = Convert.ToInt32(ls_temp);
										}
										catch(Exception )
										{
											li_money = 0;
										}
							
										dw_list.SetItemDouble(li_row,"totalmoney",li_money);
									}
									else
									{
										// Third term: the same steps fill b_cal2, b_money3 and
										// b_gubun3.
										dw_list.SetItemString(li_row,"b_cal2",ls_temp);
										li_startPos = li_endPos;
										li_endPos = checkNumber(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),li_endPos);
										ls_temp = ls_data.Substring(li_startPos + 1, li_endPos - li_startPos);
                                        try
                                        {
                                            li_money = Convert.ToInt32(ls_temp.Replace(",", "").Trim());
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }
										dw_list.SetItemDouble(li_row,"b_money3",li_money);
									
										li_startPos = li_endPos;
										li_endPos = checkCalculCode(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),(li_endPos + 1));
										if(li_endPos >= 0)
										{
											ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
											dw_list.SetItemString(li_row,"b_gubun3",ls_temp);
									
											li_startPos = li_endPos;
											li_endPos = li_startPos + 1;
											ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
											if(ls_temp == "=")
											{
												li_startPos = li_endPos;
												li_endPos = ls_data.IndexOf("원",li_endPos);
												ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","").Replace("=","").Replace("원","").Replace(",","");
												try
												{
													li_money = Convert.ToInt32(ls_temp);
												}
												catch(Exception )
												{
													li_money = 0;
												}
							
												dw_list.SetItemDouble(li_row,"totalmoney",li_money);
											}
											else
											{
												// Fourth term: the same steps fill b_cal3, b_money4
												// and b_gubun4.
												dw_list.SetItemString(li_row,"b_cal3",ls_temp);
												li_startPos = li_endPos;
												li_endPos = checkNumber(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),li_endPos);
												ls_temp = ls_data.Substring(li_startPos + 1, li_endPos - li_startPos);
                                                try
                                                {
                                                    li_money = Convert.ToInt32(ls_temp.Replace(",", "").Trim());
                                                }
                                                catch (Exception)
                                                {
                                                    continue;
                                                }
												dw_list.SetItemDouble(li_row,"b_money4",li_money);
											
												li_startPos = li_endPos;
												li_endPos = checkCalculCode(ls_data.Substring(li_endPos + 1, ls_data.Length - li_endPos - 1),(li_endPos + 1));
												// After the fourth amount only a closing total is
												// read, up to 원 with = stripped. Any other operator
												// left in the text makes the conversion fail and
												// stores 0.
												if(li_endPos >= 0)
												{
													ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","");
													dw_list.SetItemString(li_row,"b_gubun4",ls_temp);
													li_startPos = li_endPos;
													li_startPos = li_endPos;
													li_endPos = ls_data.IndexOf("원",li_endPos);
													ls_temp = ls_data.Substring(li_startPos,li_endPos - li_startPos).Replace(" ","").Replace("=","").Replace("원","").Replace(",","");
													try
													{
														li_money = Convert.ToInt32(ls_temp);
													}
													catch(Exception )
													{
														li_money = 0;
													}
							
													dw_list.SetItemDouble(li_row,"totalmoney",li_money);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				catch(Exception )
				{
					MessageBox.Show("기존의 산출 기초가 정해진 규칙에 따라 생성되지 않아 분석이 되지 않았습니다.\r\n\r\n예산을 입력 후 적용하시면 산출 기초도 새로 생성됩니다.",FormZalveNixMain.is_ezTitle,MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			// Also runs when no data was given or parsing failed, so the title and totals match
			// the grid once the form opens.
			calculMoney();
		}
		/// <summary>
		/// Returns ai_start plus the offset of the first +, -, X, %, ÷ or = in as_data, or -1 if
		/// there is none. X must be the capital letter.
		/// </summary>
		public int checkCalculCode(string as_data, int ai_start)
		{
			char lc_data;
			for(int i=0; i<as_data.Length; i++)
			{
				lc_data = as_data[i];
				if(lc_data.ToString() == "+" || lc_data.ToString() == "-" || lc_data.ToString() == "X" || lc_data.ToString() == "%" || lc_data.ToString() == "÷" || lc_data.ToString() == "=")
				{
					return ai_start;
				}
				else
				{
					ai_start ++;
				}
			}
			return -1;
		}
		/// <summary>
		/// True only for a single digit, a space or a comma; checkNumber passes one character at a
		/// time.
		/// </summary>
		public bool IsNumber(string as_data)
		{
			if(as_data != "0" && as_data != "1" && as_data != "2" && as_data != "3" && as_data != "4" && as_data != "5" && as_data != "6" && as_data != "7" && as_data != "8" && as_data != "9" && as_data != " " && as_data != ",")
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Walks over digits, commas and spaces, skipping leading spaces. It returns ai_start plus
		/// the count read before the first other character, or plus one more at a space after a
		/// digit or comma. Callers pass the index just before as_data, so the result is the
		/// absolute index of the number's last character or of its ending space. It returns -1 if
		/// as_data holds only such characters.
		/// </summary>
		public int checkNumber(string as_data, int ai_start)
		{
			char lc_data;
			bool lb_full = false;
			for(int i=0; i<as_data.Length; i++)
			{
				lc_data = as_data[i];
				if(IsNumber(lc_data.ToString()) == false)
				{
					return ai_start;
				}
				else
				{
					if(lc_data.ToString() != " ")
					{
						lb_full = true;
					}
					if(lc_data.ToString() == " ")
					{
						if(lb_full == true)
						{
							ai_start ++;
							return ai_start;
						}
					}
					ai_start ++;
				}
			}
			return -1;
		}
		/// <summary>
		/// Convert.ToInt32 rounds the double to the nearest integer, with halves to even, and
		/// throws if the total is outside the int range.
		/// </summary>
		public int getBudget()
		{
			return Convert.ToInt32(idb_totalMoney);
		}

		public bool checkSave()
		{
			return ib_saved;
		}
		/// <summary>
		/// Writes one line per row with a nonzero totalmoney, in the format Load parses: title, ' :
		/// ', amounts with units and operators, then ' = total 원'. b_money3 and b_money4 print only
		/// when every amount from b_money2 up to them is nonzero, matching calculMoney's chain.
		/// Amounts are rounded to int and trimmed like the title total.
		/// </summary>
		private void setText()
		{
			string ls_subText = "";
			
			string ls_subTitle = "";
			int li_money = 0;
			string ls_money = "";
			string ls_total = "";
			double ld_total = 0;

			for(int i=1; i<101; i++)
			{
				if(dw_list.GetItemDouble(i,"totalmoney") != 0 )
				{
					ld_total += dw_list.GetItemDouble(i,"totalmoney");
				}
			}

			for(int i=1; i<101; i++)
			{
				if(dw_list.GetItemDouble(i,"totalmoney") != 0 )
				{
					// A null title becomes one space, so the colon lands at index 1 and Load still
					// starts a new row for the line.
					if(dw_list.IsItemNull(i,"btitle"))
					{
						ls_subTitle = " ";
					}
					else
					{
						ls_subTitle = dw_list.GetItemString(i,"btitle");
					}
					if(dw_list.GetItemDouble(i,"b_money1") != 0)
					{
						li_money = Convert.ToInt32(dw_list.GetItemDouble(i,"b_money1"));
						ls_money = li_money.ToString("n");
						ls_money = ls_money.Substring(0,ls_money.Length-3);
						ls_subText = ls_subText + ls_subTitle+" : "+ls_money + " " + dw_list.GetItemString(i,"b_gubun1");
					}
					if(dw_list.GetItemDouble(i,"b_money2") != 0)
					{
						li_money = Convert.ToInt32(dw_list.GetItemDouble(i,"b_money2"));
						ls_money = li_money.ToString("n");
						ls_money = ls_money.Substring(0,ls_money.Length-3);
						ls_subText = ls_subText +" "+ dw_list.GetItemString(i,"b_cal1")+" " + ls_money + " " + dw_list.GetItemString(i,"b_gubun2");
					}
					if(dw_list.GetItemDouble(i,"b_money2") != 0 && dw_list.GetItemDouble(i,"b_money3") != 0)
					{
						li_money = Convert.ToInt32(dw_list.GetItemDouble(i,"b_money3"));
						ls_money = li_money.ToString("n");
						ls_money = ls_money.Substring(0,ls_money.Length-3);
						ls_subText = ls_subText +" "+ dw_list.GetItemString(i,"b_cal2")+" " + ls_money + " " + dw_list.GetItemString(i,"b_gubun3");
					}
					if(dw_list.GetItemDouble(i,"b_money2") != 0 && dw_list.GetItemDouble(i,"b_money3") != 0 && dw_list.GetItemDouble(i,"b_money4") != 0)
					{
						li_money = Convert.ToInt32(dw_list.GetItemDouble(i,"b_money4"));
						ls_money = li_money.ToString("n");
						ls_money = ls_money.Substring(0,ls_money.Length-3);
						ls_subText = ls_subText +" "+ dw_list.GetItemString(i,"b_cal3")+" " + ls_money + " " + dw_list.GetItemString(i,"b_gubun4");
					}
					
					li_money = Convert.ToInt32(dw_list.GetItemDouble(i,"totalmoney"));
					ls_total = li_money.ToString("n");
					ls_total = ls_total.Substring(0,ls_total.Length-3);
					ls_subText = ls_subText + " = "+ls_total + " 원\r\n";
				}
			}
			// Drops the final CRLF so the text ends with 원.
			if(ls_subText.Length > 0)
			{
				ls_subText.LastIndexOf("\r\n");
				ls_subText = ls_subText.Substring(0,ls_subText.Length-2);
			}
			is_text = ls_subText;
		}
		public string getText()
		{
			return is_text;
		}
		

		/// <summary>
		/// Recalculates on every keystroke. calculMoney calls AcceptText first, so the value being
		/// typed counts in the totals and the title.
		/// </summary>
		private void dw_list_EditChanged(object sender, Sybase.DataWindow.EditChangedEventArgs e)
		{
			calculMoney();
		}

		/// <summary>
		/// Switches the grid's input mode to Hangul each time focus moves to another cell.
		/// </summary>
		private void dw_list_ItemFocusChanged(object sender, Sybase.DataWindow.ItemFocusChangedEventArgs e)
		{
			this.dw_list.ImeMode = ImeMode.Hangul;
		}
    }
}
