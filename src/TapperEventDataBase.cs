//打点事件: 规则和 Adjust 的事件 token
public class TapperEventDataBase {
    public MarkType markType;
    public string eventID;

    public TapperEventDataBase(MarkType markType, string eventID) {
        this.markType = markType;
        this.eventID = eventID;
    }
}
