/*
 * Sets m_templates to a fresh dictionary, then loads the "shopGoods" table into MallTemplate
 * records.
 */
using System.Collections.Generic;
using FrameWork;
using SimpleJson;

public class MallTemplateMgr : TemplateMgr<MallTemplateMgr, MallTemplate>
{
    public MallTemplateMgr()
    {
        this.m_templates = new Dictionary<int, MallTemplate>();
        this.Load("shopGoods");
    }
}
