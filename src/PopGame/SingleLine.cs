/*
 * Places one arrow midway between two points and turns it to point from the first to the second.
 */
using UnityEngine;

namespace PopGame
{
    /// <summary>
    /// 两个棋子之间的连线箭头
    /// </summary>
    public class SingleLine : MonoBehaviour
    {
        /// <summary>
        /// 箭头放在两点中间，指向to
        /// </summary>
        public void SetLine(Vector3 from, Vector3 to)
        {
            transform.localPosition = (from + to) * 0.5f;
            // Atan2 of the y and x differences gives the angle from the +x axis; from (0,0) to
            // (0,1) this is 90 degrees.
            transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(to.y - from.y, to.x - from.x) * Mathf.Rad2Deg);
        }
    }
}
