using System;

//事件参数基类, 按 Id 分发
public abstract class BaseEventArgs : EventArgs {
    public abstract int Id { get; }
}
