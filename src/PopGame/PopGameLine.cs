/*
 * Draws the player's chain as arrows. Each point added after the first spawns a SingleLine from
 * the previous point to it, and stepping back removes the last point and its arrow. LineEnd clears
 * everything. SetVecror3List keeps mPoints and mLines in step, so n points have n − 1 arrows, with
 * arrow i joining points i and i + 1.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 连线界面：手指划过的棋子之间的箭头
    /// </summary>
    public class PopGameLine : MonoBehaviour
    {
        /// <summary>
        /// 连线经过的点
        /// </summary>
        List<Vector3> mPoints = new List<Vector3>();
        /// <summary>
        /// 相邻两点间的箭头
        /// </summary>
        List<SingleLine> mLines = new List<SingleLine>();
        /// <summary>
        /// 箭头预设
        /// </summary>
        Transform mArrow;

        void Awake()
        {
            mArrow = transform.Find("Arrow");
            // The Arrow child is only the template to copy, so it is hidden and each copy is
            // activated instead.
            mArrow.gameObject.SetActive(false);
        }

        /// <summary>
        /// 连线加一个点，isBack 时去掉最后一个点
        /// </summary>
        public void SetVecror3List(Vector3 vc, bool isBack)
        {
            if (isBack)
            {
                // Example: with points A, B, C and arrows A→B, B→C, stepping back leaves A, B and
                // A→B. With a single point there is no arrow, and DestoryArrow ignores the index
                // −1.
                mPoints.RemoveAt(mPoints.Count - 1);
                DestoryArrow(mLines.Count - 1);
                return;
            }
            if (mPoints.Count > 0)
            {
                var line = mArrow.Clone<SingleLine>(transform, Vector3.zero);
                line.gameObject.SetActive(true);
                line.SetLine(mPoints[mPoints.Count - 1], vc);
                mLines.Add(line);
            }
            mPoints.Add(vc);
        }

        /// <summary>
        /// 去掉连线起点的箭头（棋子从起点开始逐个消除）
        /// </summary>
        public void DestoryLastArrow()
        {
            // Removes only the first arrow and leaves mPoints untouched, so calling it once per
            // cleared piece shrinks the arrows from the start. LineEnd resets both lists
            // afterwards.
            DestoryArrow(0);
        }

        /// <summary>
        /// 清空连线
        /// </summary>
        public void LineEnd()
        {
            mPoints.Clear();
            while (mLines.Count > 0)
            {
                DestoryArrow(0);
            }
        }

        void DestoryArrow(int index)
        {
            // Out-of-range indices, including −1 from an empty list, are ignored rather than
            // throwing.
            if (index < 0 || index >= mLines.Count) return;
            Destroy(mLines[index].gameObject);
            mLines.RemoveAt(index);
        }
    }
}
