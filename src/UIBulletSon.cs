/*
 * One prong of a multi-prong skill bullet: the parent UISkillBullet places and aims it through
 * Init, it moves along its own up axis each frame while the bullet data allows movement, and it
 * forwards every trigger contact to the parent, where hits are recorded.
 */
using UnityEngine;

[AddComponentMenu("Game/UIBulletSon")]
public class UIBulletSon : MonoBehaviour
{
    private UISkillBullet par;

    private Bullet self;

    private float m_width = 0;

    private float m_height = 0;

    private float m_gap = 0.05f;

    private BoxCollider m_bc;

    private int m_playerId;

    void Awake()
    {
        m_height = 3.6f - m_gap;
        m_width = 6.4f - m_gap;
        m_bc = transform.GetComponent<BoxCollider>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other == null)
        {
            return;
        }
        par.OnTriggerEnter(other);
    }

    public void Init(UISkillBullet ub ,Bullet b,int playerId,Vector3 bornLocalRotation)
    {
        par = ub;
        self = b;
        if (m_bc)
        {
            // The collider is enabled only for non-normal skills, matching the parent.
            m_bc.enabled = !self.Skill.isNormal;
        }
        m_playerId = playerId;
        transform.localPosition = Vector3.zero;
        InitRotate(bornLocalRotation);
    }

    void InitRotate(Vector3 bornLocalRotation)
    {
        transform.localEulerAngles = bornLocalRotation;
    }

    void Update()
    {
        if (self.Data.isMove)
        {
            // transform.up follows the fan angle set in Init, so each prong keeps its own heading.
            transform.Translate(transform.up * Time.deltaTime * self.Data.bulletSpeed, Space.World);
        }
    }
}
