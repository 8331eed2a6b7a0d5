/*
 * Routes events to handlers by the args' Id. Each Id keeps one multicast delegate, so Subscribe
 * appends to it and Fire calls every handler for that Id in subscription order.
 */
using System;
using System.Collections.Generic;

//事件管理: 按事件 Id 调用订阅者
public class EventManager {
    public static readonly EventManager main = new EventManager();

    private readonly Dictionary<int, EventHandler<BaseEventArgs>> m_Handlers = new Dictionary<int, EventHandler<BaseEventArgs>>();

    public void Subscribe(int id, EventHandler<BaseEventArgs> handler) {
        EventHandler<BaseEventArgs> handlers = null;
        m_Handlers.TryGetValue(id, out handlers);
        m_Handlers[id] = handlers + handler;
    }

    public void UnSubscribe(int id, EventHandler<BaseEventArgs> handler) {
        EventHandler<BaseEventArgs> handlers = null;
        if (m_Handlers.TryGetValue(id, out handlers)) {
            // Removing the last handler leaves a null entry, which Fire skips; removing one that
            // is not subscribed changes nothing.
            m_Handlers[id] = handlers - handler;
        }
    }

    public void Fire(object sender, BaseEventArgs args) {
        EventHandler<BaseEventArgs> handlers = null;
        if (m_Handlers.TryGetValue(args.Id, out handlers) && handlers != null) {
            handlers(sender, args);
        }
    }
}
