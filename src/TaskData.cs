/// <summary>
/// Holds one task's definition: its type, a target count, a reward and optional type-specific
/// userdata. GetKey builds a string such as "PassLevel[3,10,50]" from type, id, condition and
/// reward.
/// </summary>
public class TaskData {
    public TaskType type;
    public int condition;
    public object userdata;
    public int reward;
    public int taskID;

    public TaskData(int taskID, TaskType type, int condition, int reward, object userdata = null) {
        this.taskID = taskID;
        this.type = type;
        this.condition = condition;
        this.reward = reward;
        this.userdata = userdata;
    }

    public string GetKey() {
        return string.Format("{0}[{1},{2},{3}]", type.ToString(), taskID, condition, reward);
    }
}
