/*
 * Mission binds a mission id to its template, looked up once in the constructor, while callers set
 * progress and status afterwards.
 */
using FrameWork;
using SimpleJson;

/// <summary>
/// 任务是由服务端随机产生的
/// </summary>
public class Mission
{
    public Mission(int _id)
    {
        Id = _id;
        Template = TemplateMgr<MissionTemplateMgr, MissionTemplate>.Dic[_id];
    }

    public int Progress { get; set; }

    public int Id { get; private set; }

    public MissionTemplate Template { get; private set; }

    public MissionStatus Status { get; set; }
}
