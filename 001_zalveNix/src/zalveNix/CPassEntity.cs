/*
 * Plain holder whose two public fields are set once by the constructor and read back by whichever
 * handler takes it from a control's Tag.
 */
namespace ZalveNix
{
    /// <summary>
    /// 使用Tag传值，发送方是UserControl，Tag是UserItem，要带List位置index
    /// 带上List位置index，目的是点击按钮能知道该行是第几行,要更新第几行
    /// </summary>
    class CPassEntity
    {
        public UserItem userItem;
        public int index;

        public CPassEntity(UserItem userItem, int index)
        {
            this.userItem = userItem;
            this.index = index;
        }
    }
}
