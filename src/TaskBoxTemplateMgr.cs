using UnityEngine;

/// <summary>
/// Constructing it loads "taskBox" as TaskBoxTemplate rows.
/// </summary>
public class TaskBoxTemplateMgr : FrameWork.TemplateMgr<TaskBoxTemplateMgr, TaskBoxTemplate> {
	public TaskBoxTemplateMgr(){
		Load("taskBox");
	}
}
