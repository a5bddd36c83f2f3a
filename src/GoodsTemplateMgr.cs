/*
 * Loads the "goods" table into GoodsTemplate records when the manager is constructed.
 */
using FrameWork;
using SimpleJson;

public class GoodsTemplateMgr : TemplateMgr<GoodsTemplateMgr, GoodsTemplate>
{
    public GoodsTemplateMgr()
    {
        this.Load("goods");
    }
}
