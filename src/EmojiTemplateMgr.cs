/*
 * Manager whose constructor calls Load with emoji for EmojiTemplate entries.
 */
using SimpleJson;

public class EmojiTemplateMgr : FrameWork.TemplateMgr<EmojiTemplateMgr, EmojiTemplate>
{
	
	public EmojiTemplateMgr() 
	{ 
		Load("emoji");
	}
}
