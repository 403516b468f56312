// Stand-in for DataWindow .NET: the expression evaluator behind FindRow and computed fields.
// Operands: column names, numbers, 'text' or "text". Operators: + - * / ( ), = <> != < > <= >=,
// and, or, not. Functions: if(cond, a, b), sum(expr for all).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Sybase.DataWindow
{
	internal class Expr
	{
		private readonly List<string> tokens = new List<string>();
		private int pos;
		private readonly Func<int, string, object> getColumn;
		private readonly int rowCount;
		private int row;

		private Expr(string as_expr, Func<int, string, object> ag_column, int ai_rowCount)
		{
			getColumn = ag_column;
			rowCount = ai_rowCount;
			int i = 0;
			while (i < as_expr.Length)
			{
				char c = as_expr[i];
				if (char.IsWhiteSpace(c)) { i++; continue; }
				int start = i;
				if (c == '\'' || c == '"')
				{
					i++;
					while (i < as_expr.Length && as_expr[i] != c) i++;
					tokens.Add(as_expr.Substring(start, Math.Min(i + 1, as_expr.Length) - start));
					i++;
				}
				else if (char.IsDigit(c) || (c == '.' && i + 1 < as_expr.Length && char.IsDigit(as_expr[i + 1])))
				{
					while (i < as_expr.Length && (char.IsDigit(as_expr[i]) || as_expr[i] == '.')) i++;
					tokens.Add(as_expr.Substring(start, i - start));
				}
				else if (char.IsLetter(c) || c == '_')
				{
					while (i < as_expr.Length && (char.IsLetterOrDigit(as_expr[i]) || as_expr[i] == '_' || as_expr[i] == '#')) i++;
					tokens.Add(as_expr.Substring(start, i - start));
				}
				else if ((c == '<' || c == '>' || c == '!') && i + 1 < as_expr.Length && (as_expr[i + 1] == '=' || (c == '<' && as_expr[i + 1] == '>')))
				{
					tokens.Add(as_expr.Substring(i, 2));
					i += 2;
				}
				else
				{
					tokens.Add(c.ToString());
					i++;
				}
			}
		}

		/// <summary>Evaluates as_expr for row ai_row; columns are read through ag_column(row, name).</summary>
		public static object Eval(string as_expr, int ai_row, Func<int, string, object> ag_column, int ai_rowCount)
		{
			Expr lx = new Expr(as_expr, ag_column, ai_rowCount);
			lx.row = ai_row;
			object lo = lx.Or();
			if (lx.pos < lx.tokens.Count) throw new ArgumentException("expression: " + as_expr);
			return lo;
		}

		private string Peek() { return pos < tokens.Count ? tokens[pos] : null; }
		private bool Take(string as_token)
		{
			if (pos < tokens.Count && string.Equals(tokens[pos], as_token, StringComparison.OrdinalIgnoreCase)) { pos++; return true; }
			return false;
		}
		private void Expect(string as_token)
		{
			if (!Take(as_token)) throw new ArgumentException("expected " + as_token);
		}

		private object Or()
		{
			object lo = And();
			while (Take("or")) { object r = And(); lo = Truth(lo) || Truth(r); }
			return lo;
		}
		private object And()
		{
			object lo = Not();
			while (Take("and")) { object r = Not(); lo = Truth(lo) && Truth(r); }
			return lo;
		}
		private object Not()
		{
			if (Take("not")) return !Truth(Not());
			return Compare();
		}
		private object Compare()
		{
			object lo = Add();
			string op = Peek();
			if (op == "=" || op == "<>" || op == "!=" || op == "<" || op == ">" || op == "<=" || op == ">=")
			{
				pos++;
				int c = CompareValues(lo, Add());
				switch (op)
				{
					case "=": return c == 0;
					case "<": return c < 0;
					case ">": return c > 0;
					case "<=": return c <= 0;
					case ">=": return c >= 0;
					default: return c != 0;
				}
			}
			return lo;
		}
		private object Add()
		{
			object lo = Mul();
			while (true)
			{
				if (Take("+"))
				{
					object r = Mul();
					if (lo is string && r is string) lo = (string)lo + (string)r;
					else lo = Num(lo) + Num(r);
				}
				else if (Take("-")) lo = Num(lo) - Num(Mul());
				else return lo;
			}
		}
		private object Mul()
		{
			object lo = Unary();
			while (true)
			{
				if (Take("*")) lo = Num(lo) * Num(Unary());
				else if (Take("/"))
				{
					double r = Num(Unary());
					lo = r == 0 ? 0.0 : Num(lo) / r;
				}
				else return lo;
			}
		}
		private object Unary()
		{
			if (Take("-")) return -Num(Unary());
			if (Take("+")) return Num(Unary());
			return Primary();
		}
		private object Primary()
		{
			string t = Peek();
			if (t == null) throw new ArgumentException("expression ends early");
			pos++;
			if (t == "(") { object lo = Or(); Expect(")"); return lo; }
			if (t[0] == '\'' || t[0] == '"') return t.Substring(1, Math.Max(0, t.Length - 2));
			if (char.IsDigit(t[0]) || t[0] == '.') return double.Parse(t, CultureInfo.InvariantCulture);
			if (Take("("))
			{
				string name = t.ToLowerInvariant();
				if (name == "if")
				{
					bool lb = Truth(Or()); Expect(",");
					object a = Or(); Expect(",");
					object b = Or(); Expect(")");
					return lb ? a : b;
				}
				if (name == "sum")
				{
					int start = pos, saveRow = row, end = pos;
					double total = 0;
					for (int r = 1; r <= rowCount; r++)
					{
						pos = start;
						row = r;
						total += Num(Or());
						end = pos;
					}
					if (rowCount == 0) { pos = start; Or(); end = pos; }
					pos = end;
					row = saveRow;
					// Only the for all range is taken here. Ranges the library supports, such as
					// for group n or for page, throw at the closing parenthesis.
					if (Take("for")) Take("all");
					Expect(")");
					return total;
				}
				// Only if and sum exist in this stub. Any other function of the DataWindow
				// expression language throws here.
				throw new ArgumentException("unknown function " + t);
			}
			if (string.Equals(t, "true", StringComparison.OrdinalIgnoreCase)) return true;
			if (string.Equals(t, "false", StringComparison.OrdinalIgnoreCase)) return false;
			return getColumn(row, t);
		}

		private static bool Truth(object ao) { return ao is bool ? (bool)ao : Num(ao) != 0; }

		internal static double Num(object ao)
		{
			if (ao == null || ao is DBNull) return 0;
			if (ao is double) return (double)ao;
			if (ao is bool) return (bool)ao ? 1 : 0;
			double ld;
			string s = Convert.ToString(ao, CultureInfo.InvariantCulture).Replace(",", "").Trim();
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out ld) ? ld : 0;
		}

		/// <summary>Numbers compare as numbers when either side is a number; text compares as text.</summary>
		internal static int CompareValues(object a, object b)
		{
			if (a is double || b is double || a is bool || b is bool) return Num(a).CompareTo(Num(b));
			return string.CompareOrdinal(a == null ? "" : a.ToString(), b == null ? "" : b.ToString());
		}
	}
}
