/*
 * A bindable note entry. content, create_time, client_update_time, its display label and
 * isTimeVisible raise PropertyChanged only when the value actually changes, while the other
 * properties are plain. Setting client_update_time recomputes client_update_timeStr, keeping the
 * label and the time in step. Sorting and IEquatable equality look only at client_update_time. The
 * combined list id and uid reads as an empty string whenever the shared user's uid equals
 * CState.UidNull.
 */
using System;
using System.ComponentModel;

namespace ZalveNix
{
    public class UserItem : IComparable<UserItem>, IEquatable<UserItem>, INotifyPropertyChanged
    {
        private string _content;
        private DateTime _client_create_time;
        private DateTime _client_update_time;
        private string _update_timeStr;
        private bool _isTimeVisible;
        private string listiduid_ = "";

        /// <summary>
        /// The create time goes straight to its field and raises nothing. The update time goes
        /// through its property, so the label gets built.
        /// </summary>
        public UserItem(DateTime client_create_time, DateTime client_update_time, string content, long uid, string guid, string list_iduid, string list_id, DateTime update_timeNet, int state)
        {
            _client_create_time = client_create_time;
            this.client_update_time = client_update_time;
            this.content = content;
            this.uid = uid;
            this.guid = guid;
            listiduid = list_iduid;
            this.list_id = list_id;
            this.update_timeNet = update_timeNet;
            this.state = state;
        }

        public UserItem()
        {
        }

        public DateTime create_time
        {
            get { return _client_create_time; }
            set
            {
                if (value != _client_create_time)
                {
                    _client_create_time = value;
                    prochanged("create_time");
                }
            }
        }

        public DateTime client_update_time
        {
            get { return _client_update_time; }
            set
            {
                if (value != _client_update_time)
                {
                    _client_update_time = value;
                    client_update_timeStr = GetUserTime();
                    prochanged("client_update_time");
                }
            }
        }

        public DateTime update_timeNet { get; set; }

        public string client_update_timeStr
        {
            get { return _update_timeStr; }
            set
            {
                if (value != _update_timeStr)
                {
                    _update_timeStr = value;
                    prochanged("client_update_timeStr");
                }
            }
        }

        /// <summary>
        /// Builds the label from whole calendar days between today and the update date, ignoring
        /// the time of day. 0 days gives the word for today and 1 gives yesterday. Anything else,
        /// including a future date with a negative count, gives the weekday name followed by MM-dd.
        /// The label is rebuilt only when client_update_time changes, not when the day rolls over.
        /// </summary>
        private string GetUserTime()
        {
            TimeSpan span = DateTime.Now.Date - client_update_time.Date;
            if (span.Days == 0)
            {
                return "今天";
            }
            else if (span.Days == 1)
            {
                return "昨天";
            }
            else
            {
                string[] weekdays = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
                // DayOfWeek counts from Sunday as 0, matching the array order.
                string week = weekdays[Convert.ToInt32(client_update_time.DayOfWeek)];
                return week + " " + client_update_time.ToString("MM-dd");
            }
        }

        public string content
        {
            get { return _content; }
            set
            {
                if (value != _content)
                {
                    _content = value;
                    prochanged("content");
                }
            }
        }

        public long uid { get; set; }

        public string list_id { get; set; }

        public int state { get; set; }

        /// <summary>
        /// Orders by update time alone. A null other throws NullReferenceException.
        /// </summary>
        public int CompareTo(UserItem other)
        {
            if (client_update_time == other.client_update_time) return 0;
            return client_update_time.CompareTo(other.client_update_time);
        }

        /// <summary>
        /// Two items with the same update time count as equal, whatever their content or ids.
        /// </summary>
        public bool Equals(UserItem other)
        {
            return client_update_time == other.client_update_time;
        }

        public bool isTimeVisible
        {
            get { return _isTimeVisible; }
            set
            {
                if (value != _isTimeVisible)
                {
                    _isTimeVisible = value;
                    prochanged("isTimeVisible");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void prochanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public string guid { get; set; }

        /// <summary>
        /// Returns the stored value only while the shared uid is something other than UidNull. The
        /// setter always stores.
        /// </summary>
        public string listiduid
        {
            get
            {
                if (CState.userShare.myUid == CState.UidNull)
                {
                    return "";
                }
                return listiduid_;
            }
            set
            {
                listiduid_ = value;
            }
        }

        public string listiduidValue
        {
            get
            {
                if (CState.userShare.myUid == CState.UidNull)
                {
                    return "";
                }
                return listiduid_;
            }
            set
            {
                value = listiduid_;
            }
        }
    }
}
