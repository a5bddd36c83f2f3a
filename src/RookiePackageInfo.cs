 
/*
 * Plain data holder for an id, an active flag and remaining seconds.
 */
using UnityEngine;

public class RookiePackageInfo
{
    public bool isActive;
    public int id = 0;
    public long leftSecond = 0;
}
