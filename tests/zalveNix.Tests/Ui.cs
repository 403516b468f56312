using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zalveNix.Tests {
	/// <summary>
	/// Drives the program's windows as a user would: clicks their controls, and answers the message
	/// boxes and modal dialogs they open (a timer on the test's thread runs inside their modal loops).
	/// </summary>
	public sealed class Ui : IDisposable {
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		readonly Timer timer = new Timer();
		readonly Queue<DialogResult> answers = new Queue<DialogResult>();
		readonly List<KeyValuePair<Type, Action<Form>>> handlers = new List<KeyValuePair<Type, Action<Form>>>();
		readonly HashSet<Form> handled = new HashSet<Form>();
		Exception failure;
		/// <summary>The texts of the message boxes shown, in order.</summary>
		public readonly List<string> Messages = new List<string>();

		public Ui() {
			timer.Interval = 30;
			timer.Tick += delegate { Tick(); };
			timer.Start();
		}

		/// <summary>The next message box is answered with this (otherwise Yes, or OK).</summary>
		public Ui Answer(DialogResult result) { answers.Enqueue(result); return this; }

		/// <summary>The next modal dialog of type T is handed to the action (otherwise it is cancelled).</summary>
		public Ui When<T>(Action<T> action) where T : Form {
			handlers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
			return this;
		}

		void Tick() {
			foreach (Form f in new ArrayList(Application.OpenForms)) {
				if (!f.Modal || !f.Visible || handled.Contains(f)) continue;
				handled.Add(f);
				if (f.GetType().Name == "MessageBoxForm") {
					Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
					MessageBoxButtons buttons = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", Any).GetValue(f);
					f.DialogResult = answers.Count > 0 ? answers.Dequeue()
						: buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
					f.Close();
					continue;
				}
				int i = handlers.FindIndex(h => h.Key.IsInstanceOfType(f));
				if (i < 0) { f.DialogResult = DialogResult.Cancel; f.Close(); continue; }
				Action<Form> action = handlers[i].Value;
				handlers.RemoveAt(i);
				f.BeginInvoke((MethodInvoker)delegate {
					try {
						action(f);
					} catch (Exception e) {
						failure = failure ?? e;
						f.Close();
					}
				});
			}
		}

		/// <summary>Opens the main window, as an accepted login does (call TestDb.Login first).</summary>
		public static FormZalveNixMain Main() {
			FormZalveNixMain main = new FormZalveNixMain();
			main.Show();
			return main;
		}

		/// <summary>Clicks the main window's menu item with this title; returns the screen it opened.</summary>
		public static T Menu<T>(FormZalveNixMain main, string title) where T : Form {
			MenuItem item = Find(main.Menu.MenuItems, title);
			if (item == null) throw new ArgumentException("no menu item " + title);
			item.PerformClick();
			Application.DoEvents();
			foreach (Form f in main.MdiChildren) if (f is T) return (T)f;
			throw new InvalidOperationException(title + " opened no " + typeof(T).Name);
		}

		static MenuItem Find(Menu.MenuItemCollection items, string title) {
			foreach (MenuItem m in items) {
				if (m.Text == title) return m;
				MenuItem sub = Find(m.MenuItems, title);
				if (sub != null) return sub;
			}
			return null;
		}

		/// <summary>A field of a form (its controls are private fields).</summary>
		public static T Get<T>(object owner, string name) {
			for (Type t = owner.GetType(); t != null; t = t.BaseType) {
				FieldInfo fi = t.GetField(name, Any | BindingFlags.DeclaredOnly);
				if (fi != null) return (T)fi.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		/// <summary>Clicks the named control, as the user would.</summary>
		public static void Click(object owner, string name) {
			Control c = Get<Control>(owner, name);
			typeof(Control).GetMethod("OnClick", Any).Invoke(c, new object[] { EventArgs.Empty });
		}

		/// <summary>Clicks a cell of the grid, as the user does (mouse down and up, then the click).</summary>
		public static void ClickCell(DataWindowControl dw, int row, string column) {
			DataGridViewColumn col = null;
			foreach (DataGridViewColumn c in dw.Grid.Columns) if (string.Equals(c.Name, column, StringComparison.OrdinalIgnoreCase)) col = c;
			if (col == null) throw new ArgumentException("no grid column " + column);
			for (Control c = dw; c != null; c = c.Parent) if (!c.Visible) throw new InvalidOperationException(dw.Name + " is not shown: a user cannot click it");
			Rectangle r = dw.Grid.GetCellDisplayRectangle(col.Index, row - 1, false);
			// a cell off screen is first scrolled to, as the user does with the scroll bar
			if (r.Width == 0) { dw.Grid.FirstDisplayedScrollingColumnIndex = col.Index; r = dw.Grid.GetCellDisplayRectangle(col.Index, row - 1, false); }
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0);
			foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnClick" }) typeof(Control).GetMethod(m, Any).Invoke(dw.Grid, new object[] { e });
		}

		/// <summary>Types text into a cell of the grid key by key, as the user does, and presses Enter.</summary>
		public static void Type(DataWindowControl dw, int row, string column, string text) {
			ClickCell(dw, row, column);
			dw.Grid.BeginEdit(true);
			if (text.Length == 0) dw.Grid.EditingControl.Text = "";
			for (int i = 1; i <= text.Length; i++) dw.Grid.EditingControl.Text = text.Substring(0, i);
			dw.Grid.NotifyCurrentCellDirty(true);
			dw.Grid.EndEdit();
		}

		/// <summary>Calls a method of the form (a handler the user's action would run), or a static one of a type.</summary>
		public static object Call(object owner, string name, params object[] args) {
			Type type = owner as Type ?? owner.GetType();
			try {
				return type.GetMethod(name, Any | BindingFlags.Static).Invoke(owner is Type ? null : owner, args);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		/// <summary>Stops answering; a dialog handler's failure fails the test here.</summary>
		public void Dispose() {
			timer.Stop();
			timer.Dispose();
			if (failure != null) throw new Exception("a dialog handler failed", failure);
		}
	}
}
