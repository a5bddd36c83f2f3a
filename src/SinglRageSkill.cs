/*
 * Tracks one rage skill's level, energy and active time, and derives its template from type plus
 * level. Update advances time in milliseconds and sets percent from either the remaining active
 * time or the stored energy.
 */
using FrameWork;

public class SinglRageSkill
{
    public bool isValid;
    public EN_RAGESKILL_TYPE type;
    int _level;
    public bool isDirty;
    public float energy;
    public RageSkillTemplate template;
    public float percent;
    public float time = -1;
    public bool unLock;
    //用来区分是否是新手引导发的消息
    public bool isSkipGuide;

    SinglRageSkill()
    {
    }

    public SinglRageSkill(EN_RAGESKILL_TYPE t, int l, float e, bool k)
    {
        type = t;
        level = l;
        energy = e;
        unLock = k;
    }


    public SinglRageSkill(int skillid, float e, bool k)
    {
        // This constructor splits by 100: id 2103 gives type 2100 and level 3.
        type = (EN_RAGESKILL_TYPE)(skillid - skillid % 100);
        level = skillid % 100;
        energy = e;
        unLock = k;
    }

    public void Clear()
    {
        time = -1;
    }

    public int level { get {
            return _level;
        }
        set {
            _level = value;
            // Setting level re-resolves both the template and isValid, so type must be set first,
            // as both constructors do.
            isValid = !TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic.CheckID((int)type + _level);
            template = TemplateMgr<RageSkillTemplateMgr, RageSkillTemplate>.Dic[(int)type + _level];
        }
    }

    public void Update(float dt)
    {
        if (isValid)
        {
            // With isValid set, the skill shows no progress and no countdown.
            percent = 0;
            time = -1;
            return;
        }

        if (time > 0)
        {
            // time is in milliseconds, and percent scales it by 0.001 against SkillLastTime: 1500
            // ms with SkillLastTime 3 gives 0.5.
            time -= dt * 1000;

            percent = time / template.SkillLastTime * 0.001f;
        }
        else
        {
            time = -1;
            // When the skill is not active, percent is energy over the template's Energy, so 50 of
            // 200 gives 0.25.
            percent = (float)energy / (float)template.Energy;
        }
    }

}
