// Stand-in for the iOS plug-in's events: CEvent (name, data, dispatcher) and the dispatcher base
// its controllers share; listeners take no argument or the CEvent.
using System;
using System.Collections.Generic;

public class CEvent
{
	public string name;
	public object data;
	public EventDispatcherBase dispatcher;

	public CEvent(string name, object data, EventDispatcherBase dispatcher)
	{
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class EventDispatcherBase
{
	private readonly Dictionary<string, List<Delegate>> _listeners = new Dictionary<string, List<Delegate>>();

	public void addEventListener(string name, Action listener) { Add(name, listener); }

	public void addEventListener(string name, Action<CEvent> listener) { Add(name, listener); }

	public void removeEventListener(string name, Action<CEvent> listener) { Remove(name, listener); }

	public void dispatch(string name) { dispatch(name, null); }

	public void dispatch(string name, object data)
	{
		List<Delegate> list;
		if (!_listeners.TryGetValue(name, out list)) return;
		CEvent e = new CEvent(name, data, this);
		foreach (Delegate d in list.ToArray())
		{
			Action a = d as Action;
			if (a != null) a();
			else ((Action<CEvent>)d)(e);
		}
	}

	private void Add(string name, Delegate listener)
	{
		List<Delegate> list;
		if (!_listeners.TryGetValue(name, out list)) _listeners[name] = list = new List<Delegate>();
		list.Add(listener);
	}

	private void Remove(string name, Delegate listener)
	{
		List<Delegate> list;
		if (_listeners.TryGetValue(name, out list)) list.Remove(listener);
	}
}
