using UnityEngine;

/// <summary>
/// Constructing it loads "task" as TaskTemplate rows.
/// </summary>
public class TaskTemplateMgr : FrameWork.TemplateMgr<TaskTemplateMgr, TaskTemplate> {

	public TaskTemplateMgr(){
		Load ("task");
	}
}
