/*
 * Runs a borderless WPF to-do note that lives in the system tray and keeps two lists, open items
 * and done items, in shared CState collections bound to listViewToDo and listViewDone.
 * Window_Loaded starts everything: it sets the tip texts, builds the tray menu, then Ini loads
 * both lists from the local database, restores size, position, pin and mode from Set.ini, and
 * wires a background sync. Each edit, completion, restore or delete is written to the server
 * through operateDBNet and to the local store through operateDBLoc at once. A BackgroundWorker,
 * started by a timer, by refresh, by login and by mode flips, reconciles the two stores and
 * reports changes back to the UI thread through progress codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows.Interop;
using System.IO;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using Forms = System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Newtonsoft.Json;
using System.Windows.Threading;

namespace ZalveNix
{
    /// <summary>
    /// frmMain.xaml 的交互逻辑
    /// </summary>
    public partial class frmMain : Window
    {
        /// <summary>
        /// Test switch. When true, Window_Loaded leaves other processes alone and the settings code
        /// writes its values to test.txt.
        /// </summary>
        public static bool isTest = false;
        /// <summary>
        /// Tray icon created in InitialTray. Left clicks show or hide the window, and both exit
        /// commands dispose it after closing.
        /// </summary>
        private Forms.NotifyIcon notifyIcon = null;
        /// <summary>
        /// Chooses how run-at-startup is handled. True uses a shortcut file through CShortcut;
        /// false, the value set here, uses the registry through CRegistry.
        /// </summary>
        bool autoRunShortCut = false;
        /// <summary>
        /// Running serial that feeds new list_id values. IniUI loads it from the ini, and
        /// AddSerialNum advances it and writes it back, so numbers carry on across restarts.
        /// </summary>
        private int serialNo = 1;
        /// <summary>
        /// Smallest allowed size. IniUI applies it as MinWidth and MinHeight, and a double click on
        /// the title bar shrinks the window back to it.
        /// </summary>
        private int minWidth = 300;
        private int minHeight = 340;
        /// <summary>
        /// Fold-corner brushes built lazily by SetFlipPageSize from the resource bitmaps, so each
        /// bitmap is converted at most once and not on every mouse move.
        /// </summary>
        private Brush bkTodoLittle = null;
        private Brush bkTodoBig = null;
        private Brush bkDoneLittle = null;
        private Brush bkDoneBig = null;

        private Forms.MenuItem mitemUrl;
        private Forms.MenuItem mitemStartRun;
        private Forms.MenuItem mitemSetPin;
        private Forms.MenuItem mitemExitLogin;
        private Forms.MenuItem mitemExit;
        private Forms.MenuItem mitemExitClear;
        private Forms.MenuItem mitemInset;
        /// <summary>
        /// Shortcut helper, created on first use by the startup code only when autoRunShortCut is
        /// true.
        /// </summary>
        private CShortcut cut;
        private Thread tSync;
        private TextBox tbUsing;
        private TextDecorationCollection myCollection;
        /// <summary>
        /// Text of tbUsing when it got focus. SaveText compares against it to decide whether
        /// anything changed.
        /// </summary>
        private string txt = "";

        /// <summary>
        /// Maps each resize edge to the cursor shown over its grip element in ResizePressed.
        /// </summary>
        private Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>()
        {
            {ResizeDirection.Top, Cursors.SizeNS},
            {ResizeDirection.Bottom, Cursors.SizeNS},
            {ResizeDirection.Left, Cursors.SizeWE},
            {ResizeDirection.Right, Cursors.SizeWE},
            {ResizeDirection.TopLeft, Cursors.SizeNWSE},
            {ResizeDirection.BottomRight, Cursors.SizeNWSE},
            {ResizeDirection.TopRight, Cursors.SizeNESW},
            {ResizeDirection.BottomLeft, Cursors.SizeNESW}
        };

        /// <summary>
        /// Drives the periodic sync. Ini sets its interval and Tick handler, and Window_Loaded
        /// enables it afterwards.
        /// </summary>
        private DispatcherTimer timerSync = new DispatcherTimer();
        private System.Timers.Timer aTimer = new System.Timers.Timer();

        private const int GWL_HWNDPARENT = -8;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpWindowClass, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        /// <summary>
        /// Win32 SetParent. inset_Click uses it to reparent the window under the desktop's Program
        /// Manager window.
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Win32 SendMessage. ResizeWindow uses it to start a system sizing loop on the window's
        /// handle.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);
        #region normalinitialize

        /// <summary>
        /// Builds the tray icon and its context menu, then sets the startup menu text and
        /// CState.is_start_up from the current autorun setup. It reads CState.cTipTxt, so
        /// Window_Loaded creates that first.
        /// </summary>
        private void InitialTray()
        {
            notifyIcon = new Forms.NotifyIcon();
            notifyIcon.BalloonTipText = "程序开始运行";
            notifyIcon.Text = CString.ExeName;
            notifyIcon.Icon = Properties.Resources.Noteicon;
            notifyIcon.Visible = true;
            notifyIcon.MouseClick += notifyIcon_MouseClick;

            mitemUrl = new Forms.MenuItem(CState.cTipTxt.tipUrl);
            mitemStartRun = new Forms.MenuItem(CState.cTipTxt.tipStartRun);
            mitemSetPin = new Forms.MenuItem(CState.cTipTxt.tipPinTop);
            mitemExitLogin = new Forms.MenuItem(CState.cTipTxt.exitLogin);
            mitemExit = new Forms.MenuItem(CState.cTipTxt.exit);
            mitemExitClear = new Forms.MenuItem(CState.cTipTxt.exitClear);
            mitemInset = new Forms.MenuItem(CState.cTipTxt.tipInset);

            mitemUrl.Click += url_Click;
            mitemStartRun.Click += StartRun_Click;
            mitemSetPin.Click += SetPin_Click;
            mitemExitLogin.Click += exitLogin_Click;
            mitemExit.Click += exit_Click;
            mitemExitClear.Click += exitClear_Click;
            mitemInset.Click += inset_Click;

            // This array is what the context menu shows. A MenuItem whose Click is wired above but
            // that is left out of it cannot be reached from the tray.
            Forms.MenuItem[] mcmItems = { mitemUrl, mitemStartRun, mitemSetPin, mitemExitLogin, mitemExit };
            notifyIcon.ContextMenu = new Forms.ContextMenu(mcmItems);


            // In shortcut mode, startup counts as on when the shortcut file named
            // CString.ExeLnkName exists at the path CShortcut returns.
            if (autoRunShortCut)
            {
                if (cut == null)
                    cut = new CShortcut();
                if (File.Exists(cut.GetCutFullPath(CString.ExeLnkName)))
                {
                    mitemStartRun.Text = CState.cTipTxt.tipStartRunCancel;
                    CState.is_start_up = true;
                }
                else
                {
                    mitemStartRun.Text = CState.cTipTxt.tipStartRun;
                    CState.is_start_up = false;
                }
            }
            else
            {
                // In registry mode, the autorun entry for this executable's path decides whether
                // startup is on.
                bool bRes = CRegistry.GetAutoRun(Forms.Application.ExecutablePath);
                if (bRes)
                {
                    mitemStartRun.Text = CState.cTipTxt.tipStartRunCancel;
                    CState.is_start_up = true;
                }
                else
                {
                    mitemStartRun.Text = CState.cTipTxt.tipStartRun;
                    CState.is_start_up = false;
                }
            }
        }

        private void url_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("www.notes-vendor.example");
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Flips CState.is_Inset. The branch taken when is_Inset was true reparents the window
        /// under the desktop's Program Manager window found by class and title. The other branch
        /// sets the window's parent to none through CMethod.SetParent and resets the menu text. Any
        /// exception is logged to run.txt and not rethrown.
        /// </summary>
        private void inset_Click(object sender, EventArgs e)
        {
            try
            {
                if (CState.is_Inset)
                {
                    CState.is_Inset = false;

                    IntPtr windowHandle = new WindowInteropHelper(App.Current.MainWindow).Handle;
                    IntPtr hWnd = new WindowInteropHelper(App.Current.MainWindow).Handle;
                    IntPtr parent = FindWindow("Progman", "Program Manager");
                    SetParent(hWnd, parent);

                }
                else
                {
                    CState.is_Inset = true;
                    // The WPF PresentationSource of this visual supplies the Win32 handle that
                    // CMethod.SetParent needs.
                    System.Windows.Interop.IWin32Window win = (System.Windows.Interop.IWin32Window)System.Windows.PresentationSource.FromVisual(this);

                    CMethod.SetParent(win.Handle, IntPtr.Zero);
                    mitemInset.Text = CState.cTipTxt.tipInset;

                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("run.txt", "开机启动", ex);
            }
        }

        private void SetPin_Click(object sender, EventArgs e)
        {
            SetPinMethod();
        }

        /// <summary>
        /// Toggles run-at-startup. In shortcut mode the flag flips first and the shortcut is
        /// deleted, or written and registered, only when its presence doesn't already match. In
        /// registry mode the flag and menu text change only when CRegistry.SetAutoRun returns true,
        /// so a failed registry write leaves the menu showing the old state.
        /// </summary>
        private void StartRun_Click(object sender, EventArgs e)
        {
            if (autoRunShortCut)
            {
                if (CState.is_start_up == true)
                {
                    CState.is_start_up = false;
                    if (cut == null)
                    {
                        cut = new CShortcut();
                    }
                    if (File.Exists(cut.GetCutFullPath(CString.ExeLnkName)))
                    {
                        cut.DelStart(cut.GetCutFullPath(CString.ExeLnkName));
                    }

                    mitemStartRun.Text = CState.cTipTxt.tipStartRun;
                }
                else
                {
                    CState.is_start_up = true;
                    if (cut == null)
                    {
                        cut = new CShortcut();
                    }
                    if (!File.Exists(cut.GetCutFullPath(CString.ExeLnkName)))
                    {
                        // Write returns the shortcut path, and an empty string means nothing was
                        // written, so SetStart is skipped in that case.
                        string s = cut.Write(Forms.Application.ExecutablePath, CString.ExeLnkName);
                        if (s != "") cut.SetStart(s);
                    }
                    mitemStartRun.Text = CState.cTipTxt.tipStartRunCancel;
                }
            }
            else
            {
                if (CState.is_start_up == true)
                {
                    bool bRes = CRegistry.SetAutoRun(Forms.Application.ExecutablePath, false);
                    if (bRes)
                    {
                        CState.is_start_up = false;
                        mitemStartRun.Text = CState.cTipTxt.tipStartRun;
                    }
                }
                else
                {
                    bool bRes = CRegistry.SetAutoRun(Forms.Application.ExecutablePath, true);
                    if (bRes)
                    {
                        CState.is_start_up = true;
                        mitemStartRun.Text = CState.cTipTxt.tipStartRunCancel;
                    }
                }
            }
        }

        /// <summary>
        /// Left clicks on the tray icon toggle the window between Hidden and Visible. Activate
        /// brings it to the front when it is shown. Right clicks fall through to the context menu.
        /// </summary>
        private void notifyIcon_MouseClick(object sender, Forms.MouseEventArgs e)
        {
            if (e.Button == Forms.MouseButtons.Left)
            {
                if (this.Visibility == System.Windows.Visibility.Visible)
                {
                    this.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                    this.Activate();
                }
            }
        }

        private void exitLogin_Click(object sender, EventArgs e)
        {
            ExitUser();
        }

        /// <summary>
        /// Closing the window runs Window_Closed, which saves the geometry. Disposing the tray icon
        /// afterwards removes it from the notification area instead of leaving it behind until the
        /// mouse passes over it.
        /// </summary>
        private void exit_Click(object sender, EventArgs e)
        {
            this.Close();
            notifyIcon.Dispose();
        }

        /// <summary>
        /// Runs the SQL held in mSql through CDB.HandleDB, then closes the window and removes the
        /// tray icon just as exit_Click does.
        /// </summary>
        private void exitClear_Click(object sender, EventArgs e)
        {
            string mSql = "delete * from [User]";
            CDB.HandleDB(mSql);
            this.Close();
            notifyIcon.Dispose();
        }


        #endregion
        #region dragonDrop


        /// <summary>
        /// Handler shared by the eight edge grips. The edge comes from the element's name, so each
        /// grip must be named "Resize" plus a ResizeDirection member; any other name makes
        /// Enum.Parse throw.
        /// </summary>
        private void ResizePressed(object sender, MouseEventArgs e)
        {
            var element = sender as FrameworkElement;
            // For example, "ResizeTopLeft" becomes "TopLeft", which parses to
            // ResizeDirection.TopLeft (4) and shows the SizeNWSE cursor.
            ResizeDirection direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection), element.Name.Replace("Resize", ""));
            this.Cursor = cursors[direction];

            // A hover only changes the cursor. A pressed left button starts the system sizing
            // loop.
            if (e.LeftButton == MouseButtonState.Pressed)
                ResizeWindow(direction);
        }

        private void ResizeWindow(ResizeDirection direction)
        {
            // 61440 (0xF000) is SC_SIZE. Adding the direction 1 to 8
            // picks the edge, so BottomRight sends 61448. SendMessage returns only after the
            // sizing drag ends, so SaveSetting stores the final size.
            SendMessage(_HwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
            SaveSetting();
        }


        enum ResizeDirection
        {
            Left = 1,
            Right = 2,
            Top = 3,
            TopLeft = 4,
            TopRight = 5,
            Bottom = 6,
            BottomLeft = 7,
            BottomRight = 8,

        }

        private const int WM_SYSCOMMAND = 0x112;
        private HwndSource _HwndSource;

        /// <summary>
        /// Writes width, height, left, top and pin state to Set.ini as integers, dropping
        /// fractional pixels. It runs after a resize, after a title-bar drag and when the window
        /// closes.
        /// </summary>
        private void SaveSetting()
        {
            CState.ini.IniWriteInt(CString.iniSection, CString.iniWidth, (int)this.Width);
            CState.ini.IniWriteInt(CString.iniSection, CString.iniHeight, (int)this.Height);
            CState.ini.IniWriteInt(CString.iniSection, CString.iniLeft, (int)this.Left);
            CState.ini.IniWriteInt(CString.iniSection, CString.iniTop, (int)this.Top);
            CState.ini.IniWriteInt(CString.iniSection, CString.iniPin, this.Topmost == true ? 1 : 0);
        }

        private void GetSetting(out int width, out int height, out int left, out int top, out int state, out int iniPin)
        {
            width = CState.ini.IniReadInt(CString.iniSection, CString.iniWidth, 0);
            height = CState.ini.IniReadInt(CString.iniSection, CString.iniHeight, 0);
            left = CState.ini.IniReadInt(CString.iniSection, CString.iniLeft, 0);
            top = CState.ini.IniReadInt(CString.iniSection, CString.iniTop, 0);
            state = CState.ini.IniReadInt(CString.iniSection, CString.iniState, 0);
            iniPin = CState.ini.IniReadInt(CString.iniSection, CString.iniPin, 0);
            if (isTest)
                WriteLog.WriteTest("test.txt",
                    string.Format("{0} {1} {2} {3} {4} {5}\r\n", width, height, left, top, state, iniPin));
        }

        /// <summary>
        /// Returns the stored serial, or 1 when the stored value is past 999999999. A missing key
        /// gives 0, so the first saved item then gets serial 1.
        /// </summary>
        private int GetSerialNum()
        {
            int s = CState.ini.IniReadInt(CString.iniSection, CString.iniSerial, 0);
            return s > 999999999 ? 1 : s;

        }

        /// <summary>
        /// Advances the serial, wraps it from 999999999 back to 1 and persists it at once. Example:
        /// 999999999 becomes 1000000000, which is past the limit and is replaced by 1, so the
        /// nine-digit padding in SaveText always holds.
        /// </summary>
        private int AddSerialNum()
        {
            ++serialNo;
            serialNo = serialNo > 999999999 ? 1 : serialNo;
            CState.ini.IniWriteInt(CString.iniSection, CString.iniSerial, serialNo);
            return serialNo;
        }

        #endregion
        /// <summary>
        /// Checked before a timer, startup or refresh sync starts. bw_RunWorkerCompleted resets it
        /// to false.
        /// </summary>
        bool m_bUpdateDataBusy = false;
        /// <summary>
        /// Set by AddNewItem after appending a blank row. ItemContainerGenerator_StatusChanged
        /// clears it once it has focused that row's text box.
        /// </summary>
        bool m_isAdd = false;
        StringBuilder sbtxt = new StringBuilder();

        /// <summary>
        /// The HwndSource can only be fetched once the Win32 window exists, so it is captured in
        /// SourceInitialized. ResizeWindow needs its Handle.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            this.SourceInitialized += (sender, e) =>
            {
                _HwndSource = PresentationSource.FromVisual((Visual)sender) as HwndSource;
            };
            this.MouseMove += Window_MouseMove;
        }

        /// <summary>
        /// Keeps two things in step with the pointer. The cursor goes back to the arrow when it is
        /// off the resize grips and no button is held, and the fold corner grows while the pointer
        /// is inside the bottom-right hot zone.
        /// </summary>
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (Mouse.LeftButton != MouseButtonState.Pressed)
                {
                    FrameworkElement fe = e.OriginalSource as FrameworkElement;
                    if (fe != null && !fe.Name.Contains("Resize")) this.Cursor = Cursors.Arrow;
                }
                Point point = e.GetPosition((IInputElement)sender);
                int off = 4;

                // The hot zone is the default fold bitmap's size, inset 4 pixels from the right
                // and bottom edges. For example, with a 40 by 40 bitmap in a 300 by 340 window, X
                // must lie between 256 and 296 and Y between 296 and 336.
                if (point.X > this.Width - Properties.Resources.todo折页默认.Width - off && point.X < this.Width - off &&
                    point.Y > (this.Height - Properties.Resources.todo折页默认.Height - off) &&
                    point.Y < this.Height - off)
                {
                    imgLittle_MouseEnter(null, null);
                }
                else
                {
                    imgLittle_MouseLeave(null, null);
                }
            }
            catch (Exception ex)
            {
            }
        }

        DateTime dtFocusTime = DateTime.Now;
        /// <summary>
        /// Local store used for per-item writes and by the sync worker.
        /// </summary>
        CDBNew operateDBLoc = new CDBNew();
        /// <summary>
        /// Server client. Every edit, completion, restore and delete is sent through it before the
        /// local write, and its results feed update_timeNet.
        /// </summary>
        CDBNet operateDBNet = new CDBNet();
        /// <summary>
        /// Sync worker. StartBwTodo may replace it, so handlers are wired through bwToDoIni every
        /// time one is created.
        /// </summary>
        BackgroundWorker bwToDo = new BackgroundWorker();

        /// <summary>
        /// Startup entry point. Outside test mode it first kills every other process with this
        /// process's name and a different start time, so the newest launch is the one that stays.
        /// Then it sets up tip texts, tray and UI, in that order.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            bool isMultiOpen = false;
            if (!isTest)
            {
                try
                {
                    Process currentRunningProcess = Process.GetCurrentProcess();

                    Process[] processes = Process.GetProcessesByName(currentRunningProcess.ProcessName);

                    foreach (Process eachProcess in processes)
                    {
                        if (eachProcess.StartTime != currentRunningProcess.StartTime)
                            eachProcess.Kill();
                    }
                }
                catch (Exception ex)
                {
                    WriteLog.Write("process.txt", "启动判断", ex);
                    isMultiOpen = false;
                }
            }
            isMultiOpen = false;
            if (isMultiOpen == true)
            {
                this.Close();
                return;
            }
            // CState.cTipTxt must exist before InitialTray and Ini, because both read their menu
            // texts and tooltips from it.
            CState.cTipTxt = new CString();
            InitialTray();
            Ini();
            // The timer is enabled only after Ini has set its interval and attached
            // TimerSync_Tick.
            timerSync.IsEnabled = true;
        }

        /// <summary>
        /// Loads the UI settings, fills both bound collections from the local database, wires the
        /// sync worker and user state, and starts a first sync when a user is logged in.
        /// </summary>
        public void Ini()
        {
            IniUI();

            // Default sync period of 10 minutes. It is cut to 10 seconds further down when
            // debugging.
            timerSync.Interval = new TimeSpan(0, 10, 0);
            timerSync.Tick += TimerSync_Tick;
            SetBorderVisiable(Visibility.Hidden);

            Dictionary<string, UserItem> itemListDone = CDB.GetListAll(1, ESort.UpdateTimeDesc);
            Dictionary<string, UserItem> itemListToDo = CDB.GetListAll(0, ESort.UpdateTimeAsc);
            foreach (var item in itemListDone)
                CState.listBingObsDone.Add(item.Value);

            foreach (var item in itemListToDo)
                CState.listBingObsToDo.Add(item.Value);
            // The Done list is sorted again after loading, then passed to CState.ObsSetVisible
            // before it is bound.
            CState.listBingObsDone.SortDescending(x => x.client_update_time);
            CState.ObsSetVisible(CState.listBingObsDone);

            listViewDone.ItemsSource = CState.listBingObsDone;
            listViewToDo.ItemsSource = CState.listBingObsToDo;
            // Lets ItemContainerGenerator_StatusChanged focus a newly added row once its container
            // has been generated.
            listViewToDo.ItemContainerGenerator.StatusChanged += ItemContainerGenerator_StatusChanged;
            bwToDoIni();
            CDB.GetUserInfoLocal();
            if (CState.userShare.enabled)
            {
                btnUser.ToolTip = CState.userShare.nickname;
            }
            else
                btnUser.ToolTip = CState.cTipTxt.tipUserLoginNo;
            // CState.isDebug stays true if it was already set and also turns on under a debugger.
            // IsAttached records only the debugger.
            CState.isDebug |= System.Diagnostics.Debugger.IsAttached;
            CState.IsAttached = System.Diagnostics.Debugger.IsAttached;

            if (CState.isDebug)
            {
                timerSync.Interval = new TimeSpan(0, 0, 10);
            }
            // The first sync runs right after loading when a user is logged in, without waiting
            // for the first timer tick.
            if (!m_bUpdateDataBusy && CState.userShare.enabled == true)
            {
                StartBwTodo(false);
            }

        }

        /// <summary>
        /// Rebuilds the Done list from the local database into a fresh collection, sorted newest
        /// first. The shared reference is replaced, so listViewDone is rebound to the new instance.
        /// </summary>
        private void ReBindingDone()
        {
            Dictionary<string, UserItem> itemListDone = CDB.GetListAll(1, ESort.UpdateTimeDesc);
            SortableObservableCollection<UserItem> listTemp = new SortableObservableCollection<UserItem>();
            foreach (var item in itemListDone)
                listTemp.Add(item.Value);
            listTemp.SortDescending(ix => ix.client_update_time);
            CState.ObsSetVisible(listTemp);
            // The old collection is emptied before the reference is swapped, so anything still
            // holding it sees it empty.
            CState.listBingObsDone.Clear();
            CState.listBingObsDone = listTemp;
            listViewDone.ItemsSource = CState.listBingObsDone;
        }

        private void ReBindingTodo()
        {
            Dictionary<string, UserItem> itemListTodo = CDB.GetListAll(0, ESort.UpdateTimeAsc);
            SortableObservableCollection<UserItem> listTemp = new SortableObservableCollection<UserItem>();
            foreach (var item in itemListTodo)
                listTemp.Add(item.Value);
            listTemp.Sort(ix => ix.client_update_time);
            CState.listBingObsToDo.Clear();
            CState.listBingObsToDo = listTemp;
            listViewToDo.ItemsSource = CState.listBingObsToDo;
        }

        /// <summary>
        /// Applies images, colours and tooltips, then restores the window from Set.ini in the
        /// Documents path, creating an empty file when none exists. Saved sizes are used only when
        /// larger than the minimum and are capped to the work area. Saved positions are used only
        /// when strictly inside the work area.
        /// </summary>
        private void IniUI()
        {
            imgLittle.Background = CState.CvtBmpToBsh(Properties.Resources.todo折页默认);
            gridConent.Background = new SolidColorBrush(CState.color1);
            btnUser.Background = CState.CvtBmpToBsh(Properties.Resources.用户);
            btnPin.Background = CState.CvtBmpToBsh(Properties.Resources.pin1);
            btnRefresh.Background = CState.CvtBmpToBsh(Properties.Resources.刷新);
            btnClose.Background = CState.CvtBmpToBsh(Properties.Resources.关闭);
            statusImg.Background = CState.CvtBmpToBsh(Properties.Resources.方形手机);
            canvasHead.Background = new SolidColorBrush(CState.colorTitle);
            ToolTipService.SetToolTip(btnUser, CState.cTipTxt.tipUserLoginNo);
            ToolTipService.SetToolTip(btnPin, CState.cTipTxt.tipPinTop);
            ToolTipService.SetToolTip(btnRefresh, CState.cTipTxt.tipRefresh);
            ToolTipService.SetToolTip(btnClose, CState.cTipTxt.tipClose);
            Title = CString.ExeName;
            gridStatus.Visibility = System.Windows.Visibility.Hidden;
            // Defaults to the top-right of the work area. For example, a 1920-pixel-wide work area
            // and a 300-pixel window give Left 1620.
            Top = 0;
            Left = SystemParameters.WorkArea.Width - this.Width;
            this.MinHeight = minHeight;
            this.MinWidth = minWidth;

            string mPath = System.IO.Path.Combine(CMethod.GetDocumentPath(), "Set.ini");
            if (!File.Exists(mPath))
            {
                File.AppendAllText(mPath, "");
                if (isTest)
                    WriteLog.WriteTest("test.txt","ini空");
            }
            if (isTest)
                WriteLog.WriteTest("test.txt",mPath+"\r\n");
            CState.ini = new IniFile(mPath);
            int iniWidth;
            int iniHeight;
            int iniLeft;
            int iniTop;
            int iniPin;
            GetSetting(out iniWidth, out iniHeight, out iniLeft, out iniTop, out CState.stateModify, out iniPin);
            if (iniWidth > this.MinWidth)
            {
                this.Width = Math.Min(SystemParameters.WorkArea.Width, iniWidth);
                if (isTest)
                    WriteLog.WriteTest("test.txt", string.Format("width {0} {1}\r\n", SystemParameters.WorkArea.Width, iniWidth));
            }
            if (iniHeight > this.MinHeight)
            {
                this.Height = Math.Min(SystemParameters.WorkArea.Height, iniHeight);
                if (isTest)
                    WriteLog.WriteTest("test.txt", string.Format("height {0} {1}\r\n", SystemParameters.WorkArea.Height, iniHeight));
            }
            // A saved 0 or a value within 5 pixels of the far edge is ignored, so the default
            // position stays.
            if (iniLeft > 0 && iniLeft < SystemParameters.WorkArea.Width - 5)
            {
                Left = iniLeft;
            }
            if (iniTop > 0 && iniTop < SystemParameters.WorkArea.Height - 5)
            {
                Top = iniTop;
            }
            // Topmost is set to the opposite of the saved pin flag because SetPinMethod, two lines
            // down, toggles it. That toggle restores the saved value and also sets the pin
            // tooltip, menu text and icon to match.
            this.Topmost = (iniPin == 0 ? false : true) == false;
            // Must run before any new item is saved, because AddSerialNum increments from this
            // value.
            serialNo = GetSerialNum();
            SetPinMethod();
            SetMainBkg(CState.stateModify);
            SetFlipPageSize(true);
        }

        /// <summary>
        /// Wires the work, progress and completion handlers and enables progress reports and
        /// cancellation. It runs for the first worker and for each replacement made by StartBwTodo.
        /// </summary>
        private void bwToDoIni()
        {
            bwToDo.DoWork += new DoWorkEventHandler(bw_DoWorkNew2);
            bwToDo.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bwToDo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bwToDo.WorkerReportsProgress = true;
            bwToDo.WorkerSupportsCancellation = true;
        }


        /// <summary>
        /// Starts a sync. If one is running, a non-forced call does nothing. A forced call, as
        /// after login, requests cancellation of the running worker, disposes it and starts a new
        /// one, so the new one can overlap the old one's last steps.
        /// </summary>
        private void StartBwTodo(bool isForce)
        {
            if (bwToDo.IsBusy)
            {
                if (isForce)
                {
                    try
                    {
                        bwToDo.CancelAsync();
                        bwToDo.Dispose();
                        bwToDo = new BackgroundWorker();
                        bwToDoIni();
                        bwToDo.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                        WriteLog.Write("updatedata.txt", "StartBw", ex);
                    }
                }
            }
            else
                bwToDo.RunWorkerAsync();
        }

        #region bw_work

        /// <summary>
        /// Reconciles local and server items on the worker thread, reporting 1 at the start, 2 when
        /// done and 50 for each changed item. First each local item is compared with its server
        /// copy. Then server items not seen locally are created locally, first those GetListCount
        /// returns for 0, then those for 1. Exceptions are logged to updatedata.txt, and 3 is
        /// reported whatever happened.
        /// </summary>
        private void bw_DoWorkNew2(object sender, DoWorkEventArgs e)
        {
            // The local variable is the worker that raised DoWork, so a worker replaced by
            // StartBwTodo still reports and checks cancellation through its own instance.
            BackgroundWorker bwToDo = (BackgroundWorker)sender;
            bwToDo.ReportProgress(1);

            try
            {
                List<string> listExistInDown = new List<string>();
                // Local items come from CDB.GetListAll(3, ...), in creation order.
                Dictionary<string, UserItem> itemListLoc = CDB.GetListAll(3, ESort.CreateTimeAsc);
                foreach (var item in itemListLoc)
                {
                    if (bwToDo.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    bool isNeedModify = false;
                    UserItem itemLoc = item.Value;
                    // With no logged-in user the whole pass stops and is marked cancelled, so
                    // nothing is pushed or pulled.
                    if (CState.userShare.myUid == CState.UidNull)
                    {
                        e.Cancel = true;
                        break;
                    }
                    else
                    {
                        if (CState.userShare.myUid == itemLoc.uid)
                        {
                        }
                        else
                        {
                            // Items created while logged out carry UidNull. They are adopted by
                            // the current user here and their listiduid is rebuilt as uid, an
                            // underscore, then list_id, for example 7 and "abc" give "7_abc".
                            if (itemLoc.uid == CState.UidNull)
                            {
                                isNeedModify = true;
                                itemLoc.uid = CState.userShare.myUid;
                                itemLoc.listiduid = itemLoc.uid + "_" + itemLoc.list_id;
                            }
                            else
                            {
                                isNeedModify = false;
                            }
                        }
                    }
                    // Records every local listiduid, so the download loops below skip server items
                    // that already exist locally.
                    if (!listExistInDown.Contains(itemLoc.listiduid))
                        listExistInDown.Add(itemLoc.listiduid);
                    CListOne entityNetOne;
                    bool isAnyNet = operateDBNet.GetListOne(itemLoc.listiduid, out entityNetOne);
                    int res = 0;
                    // Decides an action code. 0 does nothing, 1 takes the server copy, 2 pushes
                    // the local copy, 3 creates it on the server, 4 deletes it locally. For
                    // example, with equal server update_time and stored update_timeNet, a server
                    // client_time earlier than the local client_update_time gives 2. A newer
                    // server update_time gives 1 whatever the client times say.
                    if (isAnyNet)
                    {
                        // An item deleted (state 2) on both sides is removed locally (4).
                        if (entityNetOne.state == 2 && itemLoc.state == 2)
                        {
                            res = 4;
                        }
                        else
                        {
                            //云端update大于本地lastupdate
                            if (entityNetOne.update_time > itemLoc.update_timeNet)
                            {
                                res = 1;
                            }
                            else if (entityNetOne.update_time < itemLoc.update_timeNet)
                            {
                            }
                            else if (entityNetOne.client_time > itemLoc.client_update_time)
                            {
                                res = 1;
                            }
                            else if (entityNetOne.client_time < itemLoc.client_update_time)
                            {
                                res = 2;
                            }
                        }
                    }
                    else
                    {
                        // No server copy exists. A locally deleted item is dropped (4), and any
                        // other item is uploaded (3).
                        if (itemLoc.state == 2)
                        {
                            res = 4;
                        }
                        else
                        {
                            res = 3;
                        }
                    }
                    // After a push or create, the server copy is fetched again, so the local row
                    // takes the server's update_time and content.
                    switch (res)
                    {
                        case 2:
                            operateDBNet.Modify(itemLoc.listiduid,
                                itemLoc.content, itemLoc.client_update_time, itemLoc.update_timeNet, itemLoc.state);
                            operateDBNet.GetListOne(itemLoc.listiduid, out entityNetOne);
                            break;
                        case 3:
                            operateDBNet.Create(itemLoc.listiduid,
                                itemLoc.content, itemLoc.client_update_time, CState.dateNull, itemLoc.state);
                            operateDBNet.GetListOne(itemLoc.listiduid, out entityNetOne);
                            break;
                        default:
                            break;
                    }

                    // Codes 1 to 3 copy content, state and update time from the server copy into
                    // the in-memory item and the local store, then report 50 so the UI moves or
                    // updates the row.
                    if (entityNetOne != null)
                    {
                        switch (res)
                        {
                            case 0:
                                break;
                            case 1:
                            case 2:
                            case 3:
                                itemLoc.update_timeNet = entityNetOne.update_time;
                                itemLoc.content = entityNetOne.content;
                                itemLoc.state = entityNetOne.state;
                                operateDBLoc.ModifyNew(itemLoc.guid, itemLoc.listiduid, itemLoc.list_id, entityNetOne.content,
                                    entityNetOne.client_time, entityNetOne.update_time, entityNetOne.state);
                                bwToDo.ReportProgress(50,itemLoc);
                                break;
                            case 4:
                                operateDBLoc.Delete(itemLoc,true);
                                break;
                            default:
                                break;
                        }
                    }
                }
                Dictionary<string, string> itemListDown;
                // Server items with no local counterpart are created locally with a new guid under
                // the current user.
                bool isAnyCountDown = operateDBNet.GetListCount(0, out itemListDown);
                if (isAnyCountDown)
                {
                    CListOne entityNet;
                    foreach (var item in itemListDown)
                    {
                        if (bwToDo.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                        if (!listExistInDown.Contains(item.Key))
                        {
                            bool isGotNetItem = operateDBNet.GetListOne(item.Key, out entityNet);
                            if (isGotNetItem)
                            {

                                UserItem itemLoc = new UserItem();
                                itemLoc.client_update_time = entityNet.client_time;
                                itemLoc.content = entityNet.content;
                                itemLoc.uid = CState.userShare.myUid;
                                itemLoc.guid = CMethod.GetNewGuid();
                                itemLoc.listiduid = entityNet.list_iduid;
                                // list_id is recovered by stripping the "uid_" prefix. An empty
                                // result, as when no user is logged in, skips the item.
                                itemLoc.list_id = GetAmendListid(itemLoc.listiduid);
                                itemLoc.update_timeNet = entityNet.update_time;
                                itemLoc.state = entityNet.state;
                                if (itemLoc.list_id != "")
                                {
                                    operateDBLoc.Create(itemLoc.guid, itemLoc.listiduid,
                                        itemLoc.list_id, entityNet.content, entityNet.client_time, entityNet.update_time,
                                        entityNet.state);
                                    bwToDo.ReportProgress(50,itemLoc);
                                }
                            }
                        }
                    }
                }

                Dictionary<string, string> itemListDone;
                // Same import for the server listing returned for 1.
                bool isAnyCountDone = operateDBNet.GetListCount(1, out itemListDone);
                if (isAnyCountDone)
                {
                    CListOne entityNet;
                    foreach (var item in itemListDone)
                    {
                        if (bwToDo.CancellationPending)
                        {
                            e.Cancel = true;
                            break;
                        }
                        if (!listExistInDown.Contains(item.Key))
                        {
                            bool isGotNetItem = operateDBNet.GetListOne(item.Key, out entityNet);
                            if (isGotNetItem)
                            {
                                UserItem itemLoc = new UserItem();
                                itemLoc.client_update_time = entityNet.client_time;
                                itemLoc.content = entityNet.content;
                                itemLoc.uid = CState.userShare.myUid;
                                itemLoc.guid = CMethod.GetNewGuid();
                                itemLoc.listiduid = entityNet.list_iduid;
                                itemLoc.list_id = GetAmendListid(itemLoc.listiduid);
                                itemLoc.update_timeNet = entityNet.update_time;
                                itemLoc.state = entityNet.state;
                                if (itemLoc.list_id != "")
                                {
                                    operateDBLoc.Create(itemLoc.guid, itemLoc.listiduid,
                                        itemLoc.list_id, entityNet.content, entityNet.client_time, entityNet.update_time, entityNet.state);

                                    bwToDo.ReportProgress(50, itemLoc);
                                }
                            }
                        }
                    }
                }
                // The UI rebuilds the lists on 2. The sleep keeps the finished status text visible
                // for about a second before completion hides the status bar.
                bwToDo.ReportProgress(2);
                Thread.Sleep(1000);
            }
            catch (Exception ex)
            {
                WriteLog.Write("updatedata.txt", "work", ex);
            }
            bwToDo.ReportProgress(3);
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 1:
                    gridStatus.Visibility = System.Windows.Visibility.Visible;
                    statusTxt.Text = CState.cTipTxt.txtSyncIng;
                    break;
                case 2://完成更改状态
                    statusTxt.Text = CState.cTipTxt.txtSyncDone;
                    try
                    {
                        ReBindingDone();
                        if (tbUsing==null)
                        ReBindingTodo();
                    }
                    catch (Exception ex)
                    {
                        WriteLog.Write("WorkerProgress.txt", "重新绑定", ex);
                    }
                    break;
                // 11 and 21 append, 12 and 22 insert at CPassEntity.index. No code shown in this
                // class reports these codes.
                case 11://增加 代办请求完成
                    CState.listBingObsToDo.Add(e.UserState as UserItem);
                    break;
                case 12://增加 代办请求完成
                    CPassEntity entityPass = e.UserState as CPassEntity;
                    if (entityPass != null)
                        CState.listBingObsToDo.Insert(entityPass.index, entityPass.userItem);
                    break;
                case 21://增加 已办成
                    CState.listBingObsDone.Add(e.UserState as UserItem);
                    break;
                case 22://增加 已办成
                    CPassEntity entityPassDone = e.UserState as CPassEntity;
                    if (entityPassDone != null)
                        CState.listBingObsDone.Insert(entityPassDone.index, entityPassDone.userItem);
                    break;
                // Items are matched by guid first. When the guid is not in the list that matches
                // the item's state, any entry with the same list_id is removed from the other list
                // and the item is added to the right one.
                case 50://修改
                    try
                    {
                        UserItem itemNew = e.UserState as UserItem;
                        if (itemNew != null)
                        {
                            switch (itemNew.state)
                            {
                                case 0://ToDo
                                    bool isFind2 = false;
                                    for (int i = 0; i < CState.listBingObsToDo.Count; i++)
                                    {
                                        if (CState.listBingObsToDo[i].guid == itemNew.guid)
                                        {
                                            CState.listBingObsToDo[i].content = itemNew.content;
                                            CState.listBingObsToDo[i].client_update_time = itemNew.client_update_time;
                                            isFind2 = true;
                                            break;
                                        }
                                    }
                                    if (!isFind2)
                                    {
                                        for (int i = CState.listBingObsDone.Count - 1; i >= 0; i--)
                                        {
                                            if (CState.listBingObsDone[i].list_id == itemNew.list_id)
                                            {
                                                CState.listBingObsDone.RemoveAt(i);
                                                isFind2 = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (!isFind2)
                                    {
                                        ToDoInsertCompare(itemNew);
                                    }
                                    break;
                                case 1://Done
                                    bool isFind1 = false;
                                    for (int i = 0; i < CState.listBingObsDone.Count; i++)
                                    {
                                        if (CState.listBingObsDone[i].guid == itemNew.guid)
                                        {
                                            CState.listBingObsDone[i].content = itemNew.content;
                                            CState.listBingObsDone[i].client_update_time = itemNew.client_update_time;
                                            isFind1 = true;
                                            break;
                                        }
                                    }
                                    if (!isFind1)
                                    {
                                        for (int i = CState.listBingObsToDo.Count - 1; i >= 0; i--)
                                        {
                                            if (CState.listBingObsToDo[i].list_id == itemNew.list_id)
                                            {
                                                CState.listBingObsToDo.RemoveAt(i);
                                                isFind1 = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (!isFind1)
                                    {
                                        CState.listBingObsDone.Add(itemNew);
                                    }
                                    break;
                                case 2://Dell
                                    bool isFind = false;
                                    for (int i = 0; i < CState.listBingObsDone.Count; i++)
                                    {
                                        if (CState.listBingObsDone[i].guid == itemNew.guid)
                                        {
                                            CState.listBingObsDone.RemoveAt(i);
                                            isFind = true;
                                            break;
                                        }
                                    }
                                    if (!isFind)
                                    {
                                        for (int i = CState.listBingObsToDo.Count - 1; i >= 0; i--)
                                        {
                                            if (CState.listBingObsToDo[i].guid == itemNew.guid)
                                            {
                                                CState.listBingObsToDo.RemoveAt(i);
                                                isFind = false;
                                                break;
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteLog.Write("WorkerProgress.txt", "更改状态", ex);
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the item's listiduid, or, when it is empty, builds one from myUid and list_id
        /// and stores it on the item. Unlike the other builders in this class, it joins the two
        /// without an underscore.
        /// </summary>
        private string GetAmendListiduid(UserItem itemLoc)
        {
            string mAns;
            if (!string.IsNullOrEmpty(itemLoc.listiduid))
                mAns = itemLoc.listiduid;
            else
            {
                mAns = CState.userShare.myUid + itemLoc.list_id;
                itemLoc.listiduid = mAns;
            }
            return mAns;
        }
        /// <summary>
        /// Turns a server key back into a local list_id by stripping the current user's "uid_"
        /// prefix. For example, with myUid 7, "7_abc" gives "abc" and "9_abc" is returned
        /// unchanged. No logged-in user, or an empty key, gives "".
        /// </summary>
        private string GetAmendListid(string list_iduid)
        {
            if (CState.userShare.myUid != CState.UidNull)
            {
                if (!string.IsNullOrEmpty(list_iduid))
                {
                    string mUid = CState.userShare.myUid.ToString() + "_";
                    if (list_iduid.StartsWith(mUid))
                    {
                        int iIndex = list_iduid.IndexOf(mUid);
                        return list_iduid.Substring(iIndex + mUid.Length);
                    }
                    else
                    {
                        return list_iduid;
                    }
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }


        /// <summary>
        /// Hides the status bar and clears the busy flag, whether the run finished, was cancelled
        /// or failed.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                gridStatus.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                WriteLog.Write("WorkerCompleted.txt", "更新进程完成", ex);
            }
            m_bUpdateDataBusy = false;

        }


        /// <summary>
        /// Requests cancellation of the current worker. The work loops check CancellationPending
        /// once per item.
        /// </summary>
        private void bw_CancelAsync()
        {
            if (bwToDo.WorkerSupportsCancellation == true)
            {
                bwToDo.CancelAsync();
            }
        }
        #endregion

        private void ATimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
        }

        private void updateUI()
        {
        }

        /// <summary>
        /// A periodic sync starts only when no sync is flagged busy and a user is logged in. A
        /// running worker is left alone because the call is not forced.
        /// </summary>
        private void TimerSync_Tick(object sender, EventArgs e)
        {
            if (!m_bUpdateDataBusy && CState.userShare.enabled == true)
            {
                StartBwTodo(false);
            }
        }

        private delegate void TimerDispatcherDelegate();

        /// <summary>
        /// Reads the items due for upload and asks the web service for the server list from
        /// CState.days days before now. Neither result is kept.
        /// </summary>
        private void UpdateData()
        {
            Dictionary<string, UserItem> itemListUpdate = CDB.GetListUpdate();

            Dictionary<string, string> itemListDown;
            bool isAnyCount = LJWebRequestUtility.GetListCount((DateTime.Now).AddDays(CState.days), DateTime.Now, 0, out itemListDown);
        }

        /// <summary>
        /// Fires as list containers are generated. After AddNewItem, it focuses the text box named
        /// txtToDo in the last row's template and scrolls that row into view. The flag is cleared
        /// only once the box is found, so a not-yet-generated container is retried on the next
        /// status change.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {

            {
                if (m_isAdd)
                {
                    try
                    {
                        ListBoxItem listBoxItem =
                            listViewToDo.ItemContainerGenerator.ContainerFromIndex(listViewToDo.Items.Count - 1) as
                                ListBoxItem;

                        if (listBoxItem != null)
                        {
                            ContentPresenter contentPresenter = CMethod.FindVisualChild<ContentPresenter>(listBoxItem);
                            DataTemplate dataTemplate = contentPresenter.ContentTemplate;

                            TextBox textBox = dataTemplate.FindName("txtToDo", contentPresenter) as TextBox;
                            if (textBox != null)
                            {
                                textBox.Focus();
                                listViewToDo.ScrollIntoView(listBoxItem);
                                m_isAdd = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        WriteLog.Write("ItemChanged.txt", "ItemChanged", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Double click on the title bar shrinks the window to its minimum. A single press drags
        /// it, and after release it snaps each edge within 20 pixels of the work-area border onto
        /// that border and saves the geometry.
        /// </summary>
        private void canvasHead_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {
                    this.Width = minWidth;
                    this.Height = this.MinHeight;
                }
                else
                {
                    this.DragMove();
                    // For example, with a 1920-wide work area and a 300-wide window, Left 1605
                    // puts the right edge at 1905, inside 1900 to 1940, so Left snaps to 1620.
                    // Left 12 snaps to 0, while Left 25 stays.
                    int offset = 20;
                    if (Left < offset && Left > -offset)
                    {

                        Left = 0;
                    }
                    if (Top < offset && Top > -offset)
                    {
                        Top = 0;
                    }
                    if ((Left + this.Width) > SystemParameters.WorkArea.Width - offset && (this.Left + this.Width) < SystemParameters.WorkArea.Width + offset)
                    {
                        Left = SystemParameters.WorkArea.Width - this.Width;
                    }
                    if ((Top + this.Height) > SystemParameters.WorkArea.Height - offset && (Top + this.Height) < SystemParameters.WorkArea.Height + offset)
                    {
                        Top = SystemParameters.WorkArea.Height - this.Height;
                    }
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void imgLittle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CState.stateModify = (CState.stateModify + 1) % 2;
            SetMainBkg(CState.stateModify);
            SetFlipPageSize(false);
            if (CState.userShare.enabled == true)
                StartBwTodo(false);
        }

        private void SetMainBkg(int stateModify)
        {

            if (stateModify == 0)
            {
                gridConent.Background = new SolidColorBrush(CState.color1);
                listViewDone.Visibility = System.Windows.Visibility.Hidden;
                listViewToDo.Visibility = System.Windows.Visibility.Visible;
                txtDoneState.Text = CState.cTipTxt.tipToDo;
            }
            else
            {
                gridConent.Background = new SolidColorBrush(CState.color2);
                listViewDone.Visibility = System.Windows.Visibility.Visible;
                listViewToDo.Visibility = System.Windows.Visibility.Hidden;
                txtDoneState.Text = CState.cTipTxt.tipDone;
            }
        }

        private void imgLittle_MouseEnter(object sender, MouseEventArgs e)
        {
            SetFlipPageSize(false);
        }

        private void SetFlipPageSize(bool isDefault)
        {
            try
            {
                System.Drawing.Bitmap img = null;
                if (isDefault)
                {
                    img = CState.stateModify == 0 ? Properties.Resources.todo折页默认 : Properties.Resources.done折页默认;
                    if (CState.stateModify == 0)
                    {
                        if (bkTodoLittle == null)
                            bkTodoLittle = CState.CvtBmpToBsh(img);


                        imgLittle.Background = bkTodoLittle;
                    }
                    else
                    {
                        if (bkDoneLittle == null)
                            bkDoneLittle = CState.CvtBmpToBsh(img);
                        imgLittle.Background = this.bkDoneLittle;
                    }

                }
                else
                {
                    img = CState.stateModify == 0 ? Properties.Resources.Done2 : Properties.Resources.ToDo2;
                    if (CState.stateModify == 0)
                    {
                        if (bkDoneBig == null)
                            bkDoneBig = CState.CvtBmpToBsh(img);

                        imgLittle.Background = bkDoneBig;


                    }
                    else
                    {
                        if (bkTodoBig == null)
                            bkTodoBig = CState.CvtBmpToBsh(img);

                        imgLittle.Background = this.bkTodoBig;
                    }
                }

                // The element takes the bitmap's pixel size, so the small and large corner images
                // change the hit area too.
                imgLittle.Width = img.Width;
                imgLittle.Height = img.Height;
                CState.ini.IniWriteInt(CString.iniSection, CString.iniState, CState.stateModify);
            }
            catch (Exception ex)
            {
                WriteLog.Write("ToDo_Done_Change.txt", "ToDo.Done.Change", ex);
            }
        }
        private void imgLittle_MouseLeave(object sender, MouseEventArgs e)
        {
            SetFlipPageSize(true);
        }

        private void imgLittle_MouseMove(object sender, MouseEventArgs e)
        {
        }


        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Walks up the visual tree from the text box and returns the first ListBoxItem, or null
        /// when the box is not inside one.
        /// </summary>
        private ListBoxItem GetListBoxItemFromTBox(TextBox tbUsing)
        {
            for (DependencyObject obj = tbUsing; obj != null; obj = VisualTreeHelper.GetParent(obj))
            {
                ListBoxItem temp = obj as ListBoxItem;
                if (temp != null)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows or hides the sibling grids named btnChange and btnDel that share the text box's
        /// visual parent. GotFocus uses it to hide them while editing.
        /// </summary>
        private void SetBtnDelStateFromTBox(TextBox tbUsing, bool state)
        {
            if (tbUsing != null)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(tbUsing);
                if (parent != null)
                {
                    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                    {
                        var temp = VisualTreeHelper.GetChild(parent, i) as Grid;
                        if (temp != null)
                        {
                            if (temp.Name == "btnChange" || temp.Name == "btnDel")
                                temp.Visibility = state ? Visibility.Visible : Visibility.Hidden;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The resize grips show only while the pointer is over the window, and leaving also resets
        /// the fold corner to its small image.
        /// </summary>
        private void Window_MouseLeave(object sender, MouseEventArgs e)
        {
            SetBorderVisiable(Visibility.Hidden);
            imgLittle_MouseLeave(null, null);
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBorderVisiable(Visibility.Visible);

        }

        private void gridStatus_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Grid g = sender as Grid;
            if (g != null)
            {
                Point p = e.GetPosition(g);
                bool isEmptySpace = true;
                if (p.X > 0 && p.X < g.ActualWidth - imgLittle.Width && p.Y > 0)
                {
                    AddNewItem();
                }
                else
                {
                    imgLittle_MouseLeftButtonDown(null, null);
                }
            }
        }

        private void AddNewItem()
        {
            try
            {
                if (listViewToDo.Visibility == Visibility.Visible)
                {
                    if (tbUsing == null)
                    {
                        bool isAdd = true;
                        if (listViewToDo.Items.Count > 0)
                        {
                            UserItem itemTest = listViewToDo.Items[0] as UserItem;
                            if (itemTest.list_id == "0")
                            {
                                isAdd = false;
                            }
                        }
                        else
                        {
                            isAdd = true;
                        }
                        if (isAdd)
                        {
                            // The row is stamped with the current time and a fresh guid. It
                            // reaches the database only when SaveText runs with non-empty text.
                            DateTime dt = DateTime.Now;
                            UserItem item = new UserItem(dt, dt, "", CState.userShare.myUid, CMethod.GetNewGuid(), "", "0", CState.dateNull, 0);
                            CState.listBingObsToDo.Add(item);
                            listViewToDo.SelectedIndex = CState.listBingObsToDo.Count - 1;
                            m_isAdd = true;
                            listViewToDo.SelectedIndex = CState.listBingObsToDo.Count - 1;
                        }
                    }
                    else
                    {
                        // The list is made focusable only for this call. Taking focus pulls it
                        // away from the text box, whose LostFocus handler saves the text.
                        listViewToDo.Focusable = true;
                        listViewToDo.Focus();
                        listViewToDo.SelectedIndex = -1;
                        listViewToDo.Focusable = false;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("AddNewItem.txt", "AddItem", ex);
            }

        }

        /// <summary>
        /// Shows or hides all eight resize grips together.
        /// </summary>
        private void SetBorderVisiable(Visibility state)
        {
            ResizeTopLeft.Visibility = state;
            ResizeTop.Visibility = state;
            ResizeTopRight.Visibility = state;
            ResizeLeft.Visibility = state;
            ResizeRight.Visibility = state;
            ResizeBottomLeft.Visibility = state;
            ResizeBottom.Visibility = state;
            ResizeBottomRight.Visibility = state;
        }

        /// <summary>
        /// Only a logged-out user gets the login dialog. After a confirmed login, the server login
        /// is tried, and on success the user is stored locally and a forced sync restarts any
        /// running worker.
        /// </summary>
        private void btnUser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!CState.userShare.enabled)
            {
                bool? res = new frmLogin().ShowDialog();
                if (res.HasValue && res.Value)
                {
                    ToolTipService.SetToolTip(btnUser, CState.userShare.nickname);

                    bool success = false;
                    success = operateDBNet.Login(CState.userShare);
                    if (success)
                    {
                        CDB.SetUserInfo(CState.userShare);
                        StartBwTodo(true);
                    }
                }
            }
        }

        private void btnPin_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SetPinMethod();
        }

        /// <summary>
        /// Toggles always-on-top and keeps the pin tooltip, tray menu text and pin icon in step.
        /// IniUI relies on this toggle to apply the saved state.
        /// </summary>
        private void SetPinMethod()
        {
            if (this.Topmost == true)
            {
                this.Topmost = false;
                ToolTipService.SetToolTip(btnPin, CState.cTipTxt.tipPinTop);
                mitemSetPin.Text = CState.cTipTxt.tipPinTop;
                this.btnPin.Background = CState.CvtBmpToBsh(Properties.Resources.pin1);
            }
            else
            {
                this.Topmost = true;
                ToolTipService.SetToolTip(btnPin, CState.cTipTxt.tipPinTopNo);
                mitemSetPin.Text = CState.cTipTxt.tipPinTopNo;
                this.btnPin.Background = CState.CvtBmpToBsh(Properties.Resources.pin2);
            }
        }

        private void btnRefresh_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CState.userShare.enabled == true)
                StartBwTodo(false);

        }

        /// <summary>
        /// Closing only hides the window. The tray icon or its menu brings it back or exits.
        /// </summary>
        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Logs out locally. It clears the shared user, marks every stored user disabled and sets
        /// uid 0 on every in-memory item; the next save or sync re-adopts items through
        /// UserItemAmend.
        /// </summary>
        private void ExitUser()
        {
            CState.userShare.Exit();
            CDB.HandleDB("update [TUserInfo] set enable=False");
            ToolTipService.SetToolTip(btnUser, CState.cTipTxt.tipUserLoginNo);
            for (int i = 0; i < CState.listBingObsToDo.Count; i++)
            {
                CState.listBingObsToDo[i].uid = 0;
            }
            for (int i = 0; i < CState.listBingObsDone.Count; i++)
            {
                CState.listBingObsDone[i].uid = 0;
            }
        }


        private void listBoxItemDone_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBtnDelState(sender, true);

        }

        private void listBoxItemDone_MouseLeave(object sender, MouseEventArgs e)
        {
            SetBtnDelState(sender, false);
        }

        private void listBoxItemDone_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                try
                {
                    UserItem userItem = (UserItem)listViewDone.SelectedItem;

                    ChangeDone2ToDo(userItem);
                }
                catch (Exception ex)
                {
                    WriteLog.Write("DoneItem.txt", "DoneItemClick", ex);
                }
            }
        }

        /// <summary>
        /// Before a Done item is removed, if it carries the date header and the next item has the
        /// same date without one, the header passes to that next item.
        /// </summary>
        private void DoneTimeDelItem(SortableObservableCollection<UserItem> list, int indexSelected)
        {
            try
            {
                if (list[indexSelected].isTimeVisible && list.Count > indexSelected + 1 &&
                    !list[indexSelected + 1].isTimeVisible)
                {
                     
                    TimeSpan ts = list[indexSelected].client_update_time.Date -
                                  list[indexSelected + 1].client_update_time.Date;
                    if (ts.Days == 0)
                    {
                        list[indexSelected + 1].isTimeVisible = true;
                        ListItemRefresh(list,  indexSelected + 1);
                    }
                }
            }
            catch (Exception ex) {
                WriteLog.Write("DoneItem.txt", "DoneItemDel", ex);
            }
        }

        /// <summary>
        /// Keeps one date header per day in the Done list after an insert. An item at index above 0
        /// hides its header when its date matches the item above. At index 0 it keeps the header
        /// and takes it from a same-day item below.
        /// </summary>
        private void DoneTimeAddItem(SortableObservableCollection<UserItem> list, int indexSelected)
        {
            try
            {

                if (indexSelected > 0)
                {
                    TimeSpan ts = list[indexSelected].client_update_time.Date -
                                  list[indexSelected - 1].client_update_time.Date;
                    if (ts.Days == 0)
                    {
                        list[indexSelected].isTimeVisible = false;
                        ListItemRefresh(list, indexSelected);
                    }
                    else
                    {
                        if (list.Count > indexSelected + 1)
                        {
                            if (list[indexSelected].isTimeVisible)
                            {
                                TimeSpan ts2 = list[indexSelected].client_update_time.Date -
                                               list[indexSelected + 1].client_update_time.Date;
                                if (ts.Days == 0)
                                {
                                    list[indexSelected + 1].isTimeVisible = false;
                                    ListItemRefresh(list, indexSelected + 1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (list.Count > indexSelected + 1)
                    {
                        if ((list[indexSelected].client_update_time.Date - list[indexSelected + 1].client_update_time.Date).Days == 0)
                        {
                            list[indexSelected].isTimeVisible = true;
                            list[indexSelected + 1].isTimeVisible = false;
                            ListItemRefresh(list, indexSelected + 1);
                        }
                    }
                    else
                        list[indexSelected].isTimeVisible = true;
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("DoneItem.txt", "DoneItemAdd", ex);
            }
        }

        /// <summary>
        /// Setting ItemsSource to null and back forces the Done list to rebuild every container, so
        /// isTimeVisible changes show up.
        /// </summary>
        private void ListItemRefresh(SortableObservableCollection<UserItem> list,  int index)
        {
            try
            {
                listViewDone.ItemsSource = null;
                listViewDone.ItemsSource = list;
            }
            catch (Exception ex)
            {
                WriteLog.Write("DoneItem.txt", "DoneItemRefresh", ex);
            }
        }

        private void listBoxItemToDo_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBtnDelState(sender, true, true);

        }
        private void listBoxItemToDo_MouseLeave(object sender, MouseEventArgs e)
        {
            SetBtnDelState(sender, false, true);
        }

        private void listBoxItemToDo_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {

                    UserItem userItem = (UserItem)listViewToDo.SelectedItem;
                    ChangeToDo2Done(userItem);

                }

                else if (e.ClickCount == 1)
                {
                    if (CState.IsAttached)
                    {
                        if (e.OriginalSource.GetType() == typeof(ScrollViewer))
                        {
                            txtDoneState.Text = DateTime.Now.Millisecond.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("ToDoItem.txt", "ToDoItemClick", ex);

            }
        }

        private void listViewToDo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private static void SetBtnDelState(object sender, bool state, bool needLostFocus = false)
        {
            try
            {
                ListBoxItem item = null;
                DependencyObject parent = sender as DependencyObject;
                bool find = false;
                Grid gridDel = null;
                Grid gridEdit = null;
                TextBox tbFocoused = null;
                TextBlock txtContent = null;
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                {
                    Grid gTemp = VisualTreeHelper.GetChild(parent, i) as Grid;
                    if (gTemp != null)
                    {
                        if (gTemp.Name == "btnDel")
                            gridDel = gTemp;
                        else if (gTemp.Name == "btnChange")
                            gridEdit = gTemp;
                    }
                    if (tbFocoused == null)
                        tbFocoused = VisualTreeHelper.GetChild(parent, i) as TextBox;
                    if (txtContent == null)
                    {
                        txtContent = VisualTreeHelper.GetChild(parent, i) as TextBlock;
                        if (txtContent != null && txtContent.Name == "txtContent")
                        {

                        }
                        else
                            txtContent = null;
                    }
                }
                if (gridDel != null)
                {
                    bool isNeedShow = false;
                    if (needLostFocus)
                    {
                        if (tbFocoused != null && !tbFocoused.IsFocused)
                        {
                            isNeedShow = true;
                        }
                        else
                        {
                            gridDel.Visibility = Visibility.Hidden;
                            if (gridEdit != null)
                                gridEdit.Visibility = Visibility.Hidden;
                        }
                    }
                    else
                    {
                        if (txtContent != null)
                        {
                            isNeedShow = true;
                        }
                    }
                    if (isNeedShow)
                    {
                        gridDel.Visibility = state ? Visibility.Visible : Visibility.Hidden;
                        gridDel.Background = CState.CvtBmpToBsh(Properties.Resources.Del2);
                        if (gridEdit != null)
                        {
                            gridEdit.Visibility = state ? Visibility.Visible : Visibility.Hidden;
                            // The change button shows the "back" icon on rows with txtContent
                            // (Done rows) and the "done" icon otherwise.
                            gridEdit.Background = txtContent != null ? CState.CvtBmpToBsh(Properties.Resources.tipBack) : CState.CvtBmpToBsh(Properties.Resources.tipDone);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("DelIcon.txt", "DelIconState", ex);
            }
        }

        private void gridConentFocus_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void richTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Finds the row containing the clicked element, removes its item from whichever list is
        /// visible, deletes it on the server and then locally. The server result is passed to the
        /// local delete.
        /// </summary>
        private void listBoxItemBtnDel_Click(object sender, RoutedEventArgs e)
        {
            ListBoxItem item = null;
            try
            {

                for (DependencyObject obj = sender as DependencyObject; obj != null; obj = VisualTreeHelper.GetParent(obj))
                {
                    item = obj as ListBoxItem;
                    if (item != null)
                    {
                        UserItem itemInfo = item.Content as UserItem;
                        if (itemInfo != null)
                        {
                            if (listViewDone.Visibility == System.Windows.Visibility.Visible)
                            {
                                CState.listBingObsDone.Remove(itemInfo);
                            }

                            else
                                CState.listBingObsToDo.Remove(itemInfo);
                            DateTime updateLocal = DateTime.Now;
                            bool result = operateDBNet.Delete(itemInfo.listiduid,
                                itemInfo.content, updateLocal, itemInfo.update_timeNet);

                            operateDBLoc.Delete(itemInfo, result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("DelIcon.txt", "DelIconClick", ex);
            }


        }

        /// <summary>
        /// Handles the row buttons. btnDel deletes the item on the server and locally, passing on
        /// the header of a Done item first. btnChange moves the item to the other list. Other
        /// senders are ignored.
        /// </summary>
        private void btnDelOrChange_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            int type = 0;
            Grid operate = sender as Grid;
            if (operate.Name == "btnDel")
            {
                type = 1;
            }
            else if (operate.Name == "btnChange")
            {
                type = 2;
            }
            if (type == 1 || type == 2)
            {
                ListBoxItem item = null;
                try
                {
                    for (DependencyObject obj = sender as DependencyObject; obj != null; obj = VisualTreeHelper.GetParent(obj))
                    {
                        item = obj as ListBoxItem;
                        if (item != null)
                        {
                            UserItem itemInfo = item.Content as UserItem;
                            if (itemInfo != null)
                            {
                                if (type == 1)
                                {
                                    if (listViewDone.Visibility == System.Windows.Visibility.Visible)
                                    {
                                        int iDoneIndex = CState.listBingObsDone.IndexOf(itemInfo);
                                        DoneTimeDelItem(CState.listBingObsDone, iDoneIndex);
                                        CState.listBingObsDone.Remove(itemInfo);
                                    }

                                    else
                                        CState.listBingObsToDo.Remove(itemInfo);
                                    DateTime updateLocal = DateTime.Now;
                                    bool result = operateDBNet.Delete(itemInfo.listiduid,
                                        itemInfo.content, updateLocal, itemInfo.update_timeNet);
                                    // The local delete receives the same time stamp that was sent
                                    // to the server.
                                    itemInfo.client_update_time = updateLocal;
                                    operateDBLoc.Delete(itemInfo, result);
                                }
                                else
                                {
                                    if (listViewDone.Visibility == System.Windows.Visibility.Visible)
                                    {
                                        ChangeDone2ToDo(itemInfo);
                                    }
                                    else
                                    {
                                        ChangeToDo2Done(itemInfo);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteLog.Write("DelIcon.txt", "DelIconClick", ex);
                }
            }
        }

        /// <summary>
        /// Ctrl+Enter inserts a line break at the caret. Plain Enter ends the edit by moving focus
        /// to the list, which saves the row through LostFocus, and then adds a new blank row.
        /// </summary>
        private void txtToDo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyStates == Keyboard.GetKeyStates(Key.Return) &&
                      Keyboard.Modifiers == ModifierKeys.Control)
            {
                var tBox = sender as TextBox;
                int index = tBox.CaretIndex;
                tBox.Text = tBox.Text.Insert(index,
                                          Environment.NewLine);
                tBox.CaretIndex = index + 1;
                // 执行Ctrl+Enter需要的逻辑  
            }
            else if (e.Key == Key.Return)
            {
                tbUsing = sender as TextBox;
                listViewToDo.Focusable = true;
                listViewToDo.Focus();
                listViewToDo.SelectedIndex = -1;
                listViewToDo.Focusable = false;
                AddNewItem();
                // 执行Enter的逻辑  
            }
        }

        /// <summary>
        /// A double click marks the row done only when it lands within one second of the box
        /// getting focus and the box still has focus.
        /// </summary>
        private void txtToDo_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {


            TextBox txtFocused = sender as TextBox;
            try
            {
                TimeSpan dt = (DateTime.Now - dtFocusTime);
                if (dt.TotalMilliseconds > 0 && dt.TotalMilliseconds < 1000)
                {
                    if (txtFocused.IsFocused)
                    {
                        ListBoxItem item = GetListBoxItemFromTBox(txtFocused);
                        if (item != null)
                        {
                            UserItem itemInfo = item.Content as UserItem;
                            ChangeToDo2Done(itemInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("ToDoTxtClick.txt", "ToDoTxtClick", ex);
            }
        }

        /// <summary>
        /// Brings an item's ownership in line with the current user. Logged out, uid is set to
        /// UidNull and listiduid is cleared. For another owner, both are rebuilt as "uid_list_id".
        /// For the same owner, a missing listiduid is filled in.
        /// </summary>
        private static void UserItemAmend(UserItem userItem)
        {
            if (CState.userShare.myUid == CState.UidNull)
            {
                userItem.uid = CState.UidNull;
                userItem.listiduid = "";
            }
            else
            {
                if (CState.userShare.myUid != userItem.uid)
                {
                    userItem.uid = CState.userShare.myUid;
                    userItem.listiduid = userItem.uid + "_" + userItem.list_id;
                }
                else
                {
                    if (userItem.listiduid == "")
                        userItem.listiduid = userItem.uid + "_" + userItem.list_id;
                }
            }
        }
        /// <summary>
        /// Starts editing a row: records the focus time and the original text, selects the row and
        /// hides its buttons while typing.
        /// </summary>
        private void txtToDo_GotFocus(object sender, RoutedEventArgs e)
        {
            dtFocusTime = DateTime.Now;
            tbUsing = sender as TextBox;

            ListBoxItem item = GetListBoxItemFromTBox(tbUsing);
            SetBtnDelStateFromTBox(tbUsing, false);
            if (item != null)
            {
                item.IsSelected = true;
            }
            txt = tbUsing.Text;

        }

        private void txtToDo_LostFocus(object sender, RoutedEventArgs e)
        {

            SaveText();
            tbUsing.TextDecorations = null;
            tbUsing = null;
            txt = "";
        }

        private void SaveText()
        {
            try
            {
                    if (tbUsing != null)
                    {
                        ListBoxItem item = GetListBoxItemFromTBox(tbUsing);
                        if (item != null)
                        {
                            UserItem userItem = item.Content as UserItem;
                            if (userItem != null)
                            {
                                if (tbUsing.Text != txt)
                                {
                                    int iOperate = 0;
                                    string strGuid = "";
                                    if (string.IsNullOrEmpty(tbUsing.Text))
                                    {
                                        if (userItem.list_id != "0")
                                        {
                                            iOperate = 2;
                                        }
                                        else
                                        {
                                            CState.listBingObsToDo.Remove(userItem);
                                        }
                                    }
                                    else
                                    {
                                        userItem.content = tbUsing.Text;
                                        if (userItem.list_id == "0")
                                        {
                                            iOperate = 1;
                                        }
                                        else
                                            iOperate = 2;

                                    }
                                    switch (iOperate)
                                    {
                                        case 0:
                                            break;
                                        case 1:
                                            userItem.client_update_time = DateTime.Now;
                                            string s = CMethod.GetNewGuid();
                                            // list_id is a 14-digit time stamp, a "0", the
                                            // nine-digit padded serial and the guid's first 20
                                            // characters, 44 characters in all. For example,
                                            // serial 42 contributes "000000042".
                                            userItem.list_id = string.Format("{0}0{1}{2}", DateTime.Now.ToString("yyyyMMddHHmmss"), AddSerialNum().ToString().PadLeft(9, '0'),s.Substring(0,20));
                                            userItem.guid =s;
                                            // Logged out, listiduid stays empty. Logged in, it is
                                            // "uid_list_id", the form GetAmendListid strips again
                                            // when importing from the server.
                                            userItem.listiduid = CState.userShare.enabled ? CState.userShare.myUid + "_" + userItem.list_id : "";
                                            item.Content = userItem;
                                            int iStamp = Timestamp.DateTimeToStamp(userItem.client_update_time);
                                            int iSelected = listViewToDo.SelectedIndex;
                                            bool res = operateDBNet.Create(userItem.listiduid, userItem.content, userItem.client_update_time
                                               , CState.dateNull);
                                            CListOne one;
                                            // update_timeNet comes from the server copy, or
                                            // dateNull when none could be fetched. The local row
                                            // is written after the server call, so it stores that
                                            // value.
                                            bool isGotOne = operateDBNet.GetListOne(userItem.listiduid, out one);
                                            userItem.update_timeNet = isGotOne ? one.update_time : CState.dateNull;
                                            userItem.state = 0;
                                            operateDBLoc.Create(userItem);
                                            CState.listBingObsToDo.Remove(userItem);

                                            CState.listBingObsToDo.Add(userItem);

                                            break;
                                        case 2:
                                            userItem.client_update_time = DateTime.Now;
                                            item.Content = userItem;
                                            int iStamp2 = Timestamp.DateTimeToStamp(userItem.client_update_time);
                                            UserItemAmend(userItem);
                                            bool res2 = operateDBNet.Modify(userItem.listiduid, userItem.content, userItem.client_update_time
                                                   , CState.dateNull);
                                            CListOne one2;
                                            bool isGotOne2 = operateDBNet.GetListOne(userItem.listiduid, out one2);

                                            userItem.update_timeNet = isGotOne2 ? one2.update_time : CState.dateNull;
                                            operateDBLoc.Modify(userItem);
                                            CState.listBingObsToDo.Remove(userItem);

                                            CState.listBingObsToDo.Add(userItem);

                                            break;
                                    }
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(tbUsing.Text))
                                    {
                                        CState.listBingObsToDo.Remove(userItem);
                                    }
                                }
                            }
                        }
                        // Focus moves to the list and its selection is cleared after each save.
                        listViewToDo.Focus();
                        listViewToDo.SelectedIndex = -1;
                    }
                
            }
            catch (Exception ex)
            {
                WriteLog.Write("SaveTxt.txt", "SaveTxt", ex);
            }
        }

        /// <summary>
        /// When an edited text box grows taller than the list, the window grows by the difference
        /// and moves up by the same amount. Height is capped at the work area and Top at 0. For
        /// example, a list 200 high and a box 230 high add 30 to Height and take 30 off Top.
        /// </summary>
        private void txtToDo_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                if (listViewToDo.ActualHeight < txt.ActualHeight)
                {
                    double height = txt.ActualHeight - listViewToDo.ActualHeight;

                    double mHeight = this.Height + height;
                    this.Height = mHeight < SystemParameters.WorkArea.Height ? mHeight : SystemParameters.WorkArea.Height;
                    double mTop = Top - height;
                    Top = mTop > 0 ? mTop : 0;
                }
            }
        }

        /// <summary>
        /// Builds a dashed underline once and reuses it. Both gradient stops use the same colour,
        /// so the line is one colour.
        /// </summary>
        private TextDecorationCollection SetLinearGradientUnderline()
        {
            if (myCollection == null)
            {
                TextDecoration myUnderline = new TextDecoration();

                Pen myUnderlinePen = new Pen();
                Color c = Color.FromArgb(255, 242, 210, 126);
                myUnderlinePen.Brush = new LinearGradientBrush(c, c, new Point(0, 0.5), new Point(1, 0.5));
                myUnderlinePen.Brush.Opacity = 1;
                myUnderlinePen.Thickness = 1;
                myUnderlinePen.DashStyle = DashStyles.Dash;
                myUnderline.Pen = myUnderlinePen;
                myUnderline.PenThicknessUnit = TextDecorationUnit.FontRecommended;
                myCollection = new TextDecorationCollection();
                myCollection.Add(myUnderline);
            }
            return myCollection;
        }

        /// <summary>
        /// Closing saves the final geometry and pin state.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            SaveSetting();
        }

        /// <summary>
        /// A click that lands on the list's own ScrollViewer, outside every row, adds a new row.
        /// </summary>
        private void listViewToDo_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ScrollViewer))
            {
                AddNewItem();
            }
        }

        private void gridClick_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            AddNewItem();
        }

        /// <summary>
        /// The window cannot be maximized. Any switch to Maximized is turned back to Normal at
        /// once.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }

        private void ChangeToDo2Done( UserItem userItem)
        {
            if (userItem != null)
            {
                CState.listBingObsToDo.Remove(userItem);
                userItem.client_update_time = DateTime.Now;
                userItem.isTimeVisible = true;
                UserItemAmend(userItem);
                // Index 0 keeps the newest-first order, because the item was just stamped with the
                // current time.
                CState. listBingObsDone.Insert(0, userItem);
                DoneTimeAddItem(CState.listBingObsDone, 0);
                bool result = operateDBNet.DoneList(userItem.listiduid, userItem.content,userItem.client_update_time, CState.dateNull);
                CListOne one=null;
                if (result)
                    operateDBNet.GetListOne(userItem.listiduid, out one);

                userItem.update_timeNet = one!=null ? one.update_time : CState.dateNull;
                  operateDBLoc.DoneList(userItem);
               
            }


        }

        private void ChangeDone2ToDo(UserItem userItem)
        {
            if (userItem != null)
            {
                int selected = listViewDone.SelectedIndex;
                if (selected<0)
                {
                    selected = CState.listBingObsDone.IndexOf(userItem);
                }
                DoneTimeDelItem(CState.listBingObsDone, selected);
                CState.listBingObsDone.Remove(userItem);
                userItem.client_update_time = DateTime.Now;
                userItem.create_time = userItem.client_update_time;
                
                UserItemAmend(userItem);
                CState.listBingObsToDo.Add(userItem);
                
                bool res = operateDBNet.Recover(userItem.listiduid, userItem.content,  userItem.client_update_time
                    , CState.dateNull);
                CListOne one;
                operateDBNet.GetListOne(userItem.listiduid, out one);
                userItem.update_timeNet = one!=null? one.update_time : CState.dateNull;
                operateDBLoc.Recover(userItem);


            }
        }

        private static void ToDoInsertCompare(UserItem userItem)
        {
            try
            {
                if (CState.listBingObsToDo.Count > 0)
                {
                    if (userItem.create_time > CState.listBingObsToDo[CState.listBingObsToDo.Count - 1].create_time)
                    {
                        CState.listBingObsToDo.Add(userItem);
                    }
                    else
                    {
                        bool isInserted = false;
                        for (int i = CState.listBingObsToDo.Count - 1; i >= 0; i--)
                        {
                            UserItem itemTest = CState.listBingObsToDo[i];
                            if (userItem.create_time > itemTest.create_time)
                            {
                                CState.listBingObsToDo.Insert(i + 1, userItem);
                                isInserted = true;
                                break;
                            }
                        }
                        if (!isInserted)
                            CState.listBingObsToDo.Insert(0, userItem);
                    }
                }
                else
                {
                    CState.listBingObsToDo.Add(userItem);
                }
            }
            catch (Exception ex)
            {
                WriteLog.Write("ToDoInsert.txt", "ToDoInsert", ex);
            }
        }

    }

}
