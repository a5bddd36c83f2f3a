/*
 * Constructing it loads "quickchat" as QuickchatTemplate rows.
 */
using UnityEngine;

public class QuickchatTemplateMgr : FrameWork.TemplateMgr<QuickchatTemplateMgr, QuickchatTemplate>
{
	public QuickchatTemplateMgr() { Load( "quickchat" ); }
}
