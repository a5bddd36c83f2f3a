/*
 * Loads the "item" table into ItemTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class ItemTemplateMgr : TemplateMgr<ItemTemplateMgr, ItemTemplate>
{
    public ItemTemplateMgr()
    {
        this.Load("item");
    }
}
