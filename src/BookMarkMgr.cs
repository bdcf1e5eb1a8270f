/*
 * Keeps a list of bookmark entries keyed by id, adds, replaces or removes entries by id, and hands
 * the whole list to Game.MonitorBookMarkInfo after each change.
 */
using System.Collections.Generic;
using net_pb;

public class BookMarkMgr
{
    public bool hasInit = false;
    public List<S2CBookMarkInfo> bookMarkInfoList = new List<S2CBookMarkInfo>();
    public void Init(List<S2CBookMarkInfo> bookMarkInfoList)
    {
        // The caller's list object itself becomes the managed list, so later edits here also show
        // through the caller's reference.
        this.bookMarkInfoList = bookMarkInfoList;
        this.hasInit = true;
        Game.MonitorBookMarkInfo(bookMarkInfoList);
    }
    public void AddAndUpdate(S2CBookMarkInfo info)
    {
        // Only the first entry with a matching id is replaced, and the replacement moves to the
        // end of the list.
        foreach (var a in bookMarkInfoList)
        {
            if (a.id == info.id)
            {
                bookMarkInfoList.Remove(a);
                bookMarkInfoList.Add(info);
                Game.MonitorBookMarkInfo(bookMarkInfoList);
                return;
            }
        }
        bookMarkInfoList.Add(info);
        Game.MonitorBookMarkInfo(bookMarkInfoList);
    }
    public void Remove(int id)
    {
        // An id that is not present changes nothing and sends no update.
        foreach (var a in bookMarkInfoList)
        {
            if (a.id == id)
            {
                bookMarkInfoList.Remove(a);
                Game.MonitorBookMarkInfo(bookMarkInfoList);
                return;
            }
        }
    }
}
