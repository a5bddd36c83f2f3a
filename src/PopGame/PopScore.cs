/*
 * Floating score labels that rise and fade above a board cell. Create spawns a pooled copy from
 * PopPool, using the win prefab while the game is in the GAMEENDSHOW state and the normal prefab
 * otherwise; each prefab is loaded once and cached in a static field. SetPopScore places the label
 * and starts it, and the end of the position tween returns it to the pool.
 */
using FrameWork;
using UnityEngine;

namespace PopGame
{
    public class PopScore : MonoBehaviour
    {
        private static Transform mPopScore;
        private static Transform mPopScoreWin;
        private TweenPosition mTPosition;
        private TweenAlpha mTa;
        private UILabel mScoreLabel;

        public static PopScore Create
        {
            get
            {
                if (Singleton<PopGameMgr>.Instance().main.singleGameStatus == EN_POP_GAME_STUTAS.GAMEENDSHOW)
                {
                    if (mPopScoreWin == null)
                    {
                        mPopScoreWin = MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.UIPOPSCOREWIN).transform;
                    }
                    return PoolManager.Pools["PopPool"].Spawn(mPopScoreWin).GetComponent<PopScore>();
                }
                else
                {
                    if (mPopScore == null)
                    {
                        mPopScore = MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.UIPOPSCORE).transform;
                    }
                    return PoolManager.Pools["PopPool"].Spawn(mPopScore).GetComponent<PopScore>();
                }
            }
        }

        void Awake()
        {
            mTPosition = transform.GetComponent<TweenPosition>();
            mTa = transform.GetComponent<TweenAlpha>();
            mTPosition.AddOnFinished((() =>
            {
                // Each playback ends by despawning itself, so callers never release the label.
                PoolManager.Pools["PopPool"].Despawn(transform);
            }));
            mScoreLabel = transform.GetComponent<UILabel>();
        }

        public PopScore SetPopScore(int score, Pos _positon, bool isCrit = false)
        {
            this.gameObject.SetActive(true);
            // With isCrit, the score is appended to the TEXT_CRIT text, so 30 gives "TEXT_CRIT30".
            mScoreLabel.text = string.Format(isCrit ? "TEXT_CRIT{0}" : "{0}", score);
            Vector3 pos = SinglePop.PositionToRealPositon(_positon);
            this.gameObject.transform.localPosition = pos;
            mTPosition.from = pos;
            // The label rises 120 units from the cell's position while the alpha tween plays.
            mTPosition.to = mTPosition.from + Vector3.up * 120;
            this.gameObject.transform.localScale = Vector3.one;
            mTa.Replay();
            mTPosition.Replay();
            return this;
        }
    }
}
