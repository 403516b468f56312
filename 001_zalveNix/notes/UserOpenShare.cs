// The signed-in user as the sign-in services and the sync service know it (UserOpenQQ.GetShare
// makes one), and WeChat's user info reply (CLoginWX.Get_userInfo), both missing from the first commit.
namespace ZalveNix
{
	public class UserOpenShare
	{
		public bool enabled;
		public long myUid = CState.UidNull;
		public string nickname;
		public string openid;
		public string unionid;
		public string open_type;
		public string gender;
		public string province;
		public string city;
		public string country;
		public string privilege;
		public string url;

		public UserOpenShare()
		{
		}

		public UserOpenShare(bool enabled)
		{
			this.enabled = enabled;
		}

		/// <summary>
		/// signs out: no uid, so the sync stops and new rows wait to be adopted
		/// </summary>
		public void Exit()
		{
			enabled = false;
			myUid = CState.UidNull;
		}
	}

	/// <summary>
	/// Named as the keys of the sns/userinfo reply. Its privilege array is joined into privileges.
	/// </summary>
	public class UserOpenWX
	{
		public string openid { get; set; }
		public string unionid { get; set; }
		public string nickname { get; set; }
		public string sex { get; set; }
		public string province { get; set; }
		public string city { get; set; }
		public string country { get; set; }
		public string headimgurl { get; set; }
		public string privileges { get; set; }

		public UserOpenShare GetShare()
		{
			UserOpenShare share = new UserOpenShare(true);
			share.openid = openid;
			share.unionid = unionid;
			share.open_type = "WEIXIN";
			share.nickname = nickname;
			share.gender = sex;
			share.province = province;
			share.city = city;
			share.country = country;
			share.privilege = privileges;
			share.url = headimgurl;
			return share;
		}
	}
}
