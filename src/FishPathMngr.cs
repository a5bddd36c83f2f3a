/*
 * Collects the movement-path objects under the scene's FishPool object into per-category arrays
 * once, in Awake, and hands out their PathManager components by index. Awake looks up each named
 * group under FishPool: regular, boss, small, boss part, fish king, pearl and the YaoQianShuPath
 * group. It copies each group's direct children in sibling order, so index n in a getter means the
 * n-th child of that group. Other scripts reach the instance through Instance(), which returns
 * null until Awake has run.
 */
using UnityEngine;
using FrameWork;
// extra

public class FishPathMngr : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake; later instances leave it unchanged.
	/// </summary>
	private static FishPathMngr _instance;
	private GameObject BossPartpath;
	private GameObject _FishPool;
	private GameObject[] _AllFishPath;
	private GameObject[] _SmallFishPath;
	private GameObject[] _BossFishPath;
	private GameObject[] _BossPartFishPath;
	private GameObject[] _FishKingPath;
	private GameObject[] _PearlOysterPath;
	private GameObject[] _CashCowPath;
	private int _AllPathLength = 0;
	private int _AllBossPathLength = 0;
	private int _AllSmallPathLength = 0;
	private int _AllFishKingPathLength = 0;
    private int _AllPearlOysterPathLength = 0;
	
	/// <summary>
	/// Running write indexes used while Awake fills each array; each one ends equal to its group's
	/// child count.
	/// </summary>
	int numFish = 0;
	int numBossFish = 0;
	int numSmallFish = 0;
	int numBossPart = 0;
	int numFishKing = 0;
	int numPearlOyster = 0;
	int numCashCow = 0;
	
	public static FishPathMngr Instance()
	{
		return _instance;
	}
	
	public int GetPathCount()
	{
		return _AllPathLength;
	}

	void Awake()
	{
		if(_instance == null) 
			_instance = this;
		
		// GameObject.Find matches only active objects by name, so FishPool must exist and be
		// active when this component wakes, or the transform access below throws.
		_FishPool = GameObject.Find("FishPool");
		
		// Transform.Find with a plain name looks only at direct children, so every path group must
		// sit immediately under FishPool.
		BossPartpath = _FishPool.transform.Find("BossPartPath").gameObject;
		
		GameObject path = _FishPool.transform.Find("Path").gameObject;
		_AllPathLength = path.transform.childCount;
		// The array is sized from childCount before filling, so the loop writes exactly one slot
		// per child; for example, 12 children fill indexes 0 to 11.
		_AllFishPath = new GameObject[_AllPathLength];
		foreach(Transform item in path.transform)
		{
			_AllFishPath[numFish++] = item.gameObject;
		}
		
		GameObject bosspath = _FishPool.transform.Find("BossFishPath").gameObject;
		_AllBossPathLength = bosspath.transform.childCount;
		_BossFishPath = new GameObject[_AllBossPathLength];
		foreach(Transform item in bosspath.transform)
		{
			_BossFishPath[numBossFish++] = item.gameObject;
		}

        GameObject smallfishpath = _FishPool.transform.Find("SmallFishPath").gameObject;
        _AllSmallPathLength = smallfishpath.transform.childCount;
        _SmallFishPath = new GameObject[_AllSmallPathLength];
        foreach (Transform item in smallfishpath.transform)
        {
            _SmallFishPath[numSmallFish++] = item.gameObject;
        }

        int bpart = BossPartpath.transform.childCount;
        _BossPartFishPath = new GameObject[bpart];
        foreach (Transform item in BossPartpath.transform)
        {
            _BossPartFishPath[numBossPart++] = item.gameObject;
        }
		
		GameObject fishkingpath = _FishPool.transform.Find("FishKingPath").gameObject;
		_AllFishKingPathLength = fishkingpath.transform.childCount;
		_FishKingPath = new GameObject[_AllFishKingPathLength];
		foreach(Transform item in fishkingpath.transform)
		{
			_FishKingPath[numFishKing++] = item.gameObject;
		}
	
        GameObject PearlOysterpath = _FishPool.transform.Find("PearlFishPath").gameObject;
        _AllPearlOysterPathLength = PearlOysterpath.transform.childCount;
        _PearlOysterPath = new GameObject[_AllPearlOysterPathLength];
        foreach (Transform item in PearlOysterpath.transform)
        {
            _PearlOysterPath[numPearlOyster++] = item.gameObject;
        }

        GameObject CashCowpath = _FishPool.transform.Find("YaoQianShuPath").gameObject;
        _AllPearlOysterPathLength = CashCowpath.transform.childCount;
        _CashCowPath = new GameObject[_AllPearlOysterPathLength];
        foreach (Transform item in CashCowpath.transform)
        {
            _CashCowPath[numCashCow++] = item.gameObject;
        }
	}
	
	/// <summary>
	/// Throws IndexOutOfRangeException when type is negative or not less than the group's child
	/// count, and returns null if that child has no PathManager; every getter below behaves the
	/// same way.
	/// </summary>
	public PathManager GetFishPath(int type)
	{
		return _AllFishPath[type].GetComponent<PathManager>();
	}
    public PathManager GetSmallFishPath(int type)
    {
        return _SmallFishPath[type].GetComponent<PathManager>();
    }

	public PathManager GetBossFishPath(int type)
	{
		return _BossFishPath[type].GetComponent<PathManager>();
	}

    public PathManager GetBossPartPath(int type)
    {
        return _BossPartFishPath[type].GetComponent<PathManager>();
    }
	
	public PathManager GetFishKingPath(int type)
	{
		return _FishKingPath[type].GetComponent<PathManager>();
	}

    public PathManager GetPearlOysterPath(int type)
    {
        return _PearlOysterPath[type].GetComponent<PathManager>();
    }

    public PathManager GetCashCowPath(int type)
    {
        return _CashCowPath[type].GetComponent<PathManager>();
    }
}
