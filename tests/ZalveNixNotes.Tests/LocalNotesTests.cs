/*
 * Takes two notes through the local store, one step at a time: create, modify, mark done, delete,
 * recover, and delete with the second flag set. After each step it reads CDB.GetListAll for one
 * state number and checks which notes come back, with what content and in what order.
 */
using System;
using System.Linq;
using Xunit;
using ZalveNix;

namespace ZalveNixNotes.Tests {
	[Collection("notes")]
	public class LocalNotesTests {
		static UserItem Note(string content, DateTime t) {
			return new UserItem(t, t, content, CState.userShare.myUid, CMethod.GetNewGuid(), "", t.Ticks.ToString(), CState.dateNull, 0);
		}

		[Fact]
		public void CreateModifyDoneDeleteRecoverAndListByStateAndSort() {
			CDBNew loc = new CDBNew();
			DateTime t = new DateTime(2024, 3, 1, 9, 0, 0);
			// The apostrophe in the first note's content checks that text with quotes can be
			// stored and modified.
			UserItem a = Note("it's a", t), b = Note("b", t.AddMinutes(1));
			Assert.True(loc.Create(a) && loc.Create(b));
			a.content = "a2";
			a.client_update_time = t.AddMinutes(2);
			Assert.True(loc.Modify(a));
			Assert.Equal(new[] { "b", "a2" }, CDB.GetListAll(0, ESort.UpdateTimeAsc).Values.Select(x => x.content));
			// The first note was created a minute before the second, but it was modified after the
			// second was created. So ordering by update time and ordering by create time put them
			// in opposite orders.
			Assert.Equal(new[] { "a2", "b" }, CDB.GetListAll(0, ESort.CreateTimeAsc).Values.Select(x => x.content));

			b.client_update_time = t.AddMinutes(3);
			Assert.True(loc.DoneList(b));
			Assert.Equal(b.guid, CDB.GetListAll(1, ESort.UpdateTimeDesc).Single().Key);
			Assert.True(loc.Delete(a, false));
			// Deleting with the second flag false leaves the note in the store, listed under state
			// 2.
			Assert.Equal(2, CDB.GetListAll(2, ESort.UpdateTimeDesc).Single().Value.state);
			a.client_update_time = t.AddMinutes(4);
			Assert.True(loc.Recover(a));
			Assert.Equal("a2", CDB.GetListAll(0, ESort.UpdateTimeAsc).Single().Value.content);
			Assert.True(loc.Delete(a, true));
			// After the second delete, state 3 lists only the note that was marked done.
			Assert.Equal(new[] { b.guid }, CDB.GetListAll(3, ESort.CreateTimeAsc).Keys);
		}
	}
}
