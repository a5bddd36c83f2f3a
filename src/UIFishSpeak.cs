/*
 * Shows a speech bubble at a world position, either as a localized text label or as an emoji
 * sprite, then lifts it above that position.
 */
using UnityEngine;
using FrameWork;

public class UIFishSpeak : MonoBehaviour
{
	[NguiBufField(0)]
	private Transform mLabelTf;
	[NguiBufField(1)]
	private UILabel mLabel;

	[NguiBufField(2)]
	private Transform mEmojiTf;
	[NguiBufField(3)]
	private UISprite mSprite;

	void Awake()
	{
		NguiBuf.Instance.DeSerilize(this, gameObject);
	}

	public void ResetPos(Vector3 vec3)
	{
		transform.position = vec3;
		// Lifts by half the label height plus 50; a 40-high label moves up 70.
		transform.localPosition += new Vector3(0, mLabel.height * 0.5f + 50f);
	}

	public void SetInfo(Vector3 vec3, string info)
	{
		bool isEmoji = info.StartsWith("<emoji>");	
		if (isEmoji)
		{
			Utils.SetActive(mLabelTf, false);
			Utils.SetActive(mEmojiTf, true);
			// The sprite name is the second '|' field, so "<emoji>|smile" gives "smile"; without a
			// '|' this index throws.
			mSprite.spriteName = info.Split('|')[1];
		}
		else
		{
			Utils.SetActive(mLabelTf, true);
			Utils.SetActive(mEmojiTf, false);
			mLabel.text = Localization.Get(info);
		}

		gameObject.SetActive(true);
		ResetPos(vec3);
	}
}
