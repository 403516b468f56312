// The list frmMain binds ToDo and Done to, missing from the first commit: an ObservableCollection
// that sorts itself in place by a key.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZalveNix
{
	public class SortableObservableCollection<T> : ObservableCollection<T>
	{
		public void Sort<TKey>(Func<T, TKey> keySelector)
		{
			Reorder(this.OrderBy(keySelector).ToList());
		}

		public void SortDescending<TKey>(Func<T, TKey> keySelector)
		{
			Reorder(this.OrderByDescending(keySelector).ToList());
		}

		void Reorder(System.Collections.Generic.List<T> sorted)
		{
			for (int i = 0; i < sorted.Count; i++)
				Move(IndexOf(sorted[i]), i);
		}
	}
}
