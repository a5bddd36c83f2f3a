/*
 * Positions and aims the gun barrel, and spawns bullets from it. SetRotate copies the shooter's z
 * rotation, adding 180° when the game view is rotated, and moves the barrel to the shooter's scene
 * position. Fire and FireNormal refuse bullets whose data reports no shots. Otherwise they spawn a
 * pooled bullet at the barrel and start its UIBullet or UISkillBullet component.
 */
using UnityEngine;
using FrameWork;

/**	@brief	@~chinese
 *			炮手炮筒控制
 *	@~English
 *			gun and shell control
 */
[AddComponentMenu("Game/UISoter")]
public class UISoter : MonoBehaviour
{
	public void SetRotate(Transform shooter, float addRot = 0)
	{
		if (this.gameObject.activeInHierarchy == false) return;
		// Example: a shooter at 30°, addRot 10 and a rotated view give a barrel angle of 220°.
		this.transform.eulerAngles = new Vector3(0, 0, shooter.eulerAngles.z + addRot + (Singleton<GameMgr>.Instance().IsRotated? 180: 0));
		Vector3 pos = EffectMngr.Instance().UiToScenePos(shooter.position);
		// Only x and y of the converted position are kept; z is forced to 0.
		this.transform.localPosition = new Vector3(pos.x, pos.y, 0);
	}

	// 根据路径生成子弹
	Transform CreateBullet(string path)
	{
		Transform tr = PoolManager.Pools["BulletPool"].Spawn(ResLoadManager<EN_PREFAB_TYPE, Transform>.Create(path));
		// Parenting to the barrel first resets scale and places the bullet at the muzzle.
		tr.parent = transform;
		tr.localScale = Vector3.one;
		tr.localPosition = Vector3.zero;
		// Reparenting to the root keeps the world position, so the bullet starts at the barrel but
		// no longer follows it.
		tr.parent = transform.root;
		return tr;
	}

	//添加子弹
	public bool Fire(Bullet bullet, OnBulletToDo ondead = null, OnBulletToDo onbirth = null)
	{
		if (bullet.Data.bulletNum <= 0)
			return false;

		// Normal skills start a UIBullet; any other skill starts a UISkillBullet on the same
		// spawned object.
		if (bullet.Skill.isNormal) {
			CreateBullet(bullet.Data.bulletPath).GetComponent<UIBullet>().InitBullet(transform, bullet, ondead, onbirth);		
		}
		else {
			CreateBullet(bullet.Data.bulletPath).GetComponent<UISkillBullet>().InitBullet(transform, bullet, ondead, onbirth);
		}
		return true;
	}


	/// <summary>
	/// Always starts a UIBullet, even for skill bullets. It also passes the click position (the
	/// zero vector when omitted) and the target fish.
	/// </summary>
	public bool FireNormal(Bullet bullet, OnBulletToDo ondead = null, OnBulletToDo onbirth = null, Vector3 clickPos = new Vector3(), GameObject fish=null)
	{
		if (bullet.Data.bulletNum <= 0)
			return false;
		
		CreateBullet(bullet.Data.bulletPath).GetComponent<UIBullet>().InitBullet(transform, bullet, ondead, onbirth, clickPos, fish);
		
		return true;
	}
}
