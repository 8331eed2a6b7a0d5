//打点事件的发送规则
public enum MarkType {
    Single,         //只发一次
    SingleAndReset, //每天一次
    Repeat,         //每次都发
    RepeatAndReset  //每天一次
}
