// Stand-in for NGUI's EventDelegate: a call to a target's method by name (through reflection,
// with its parameters) or to a plain callback, kept in lists that buttons and toggles run.
// Serializable, as the engine copies it (with its target) when it copies a prefab.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds either a plain callback or a target and method name. Execute runs the callback, or by
/// reflection finds the first method of that name up the target's type chain and calls it with the
/// parameter slots, giving a value type its default when its slot is empty.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public object obj;
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	Parameter[] mParameters;

	public EventDelegate() { }

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public MonoBehaviour target
	{
		get { return mTarget; }
		set { mTarget = value; mParameters = null; }
	}

	public string methodName
	{
		get { return mMethodName; }
		set { mMethodName = value; mParameters = null; }
	}

	/// <summary>One slot per parameter of the named method, made on first use.</summary>
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo method = FindMethod();
				int count = method != null ? method.GetParameters().Length : 0;
				mParameters = new Parameter[count];
				for (int i = 0; i < count; i++) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	MethodInfo FindMethod()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == mMethodName) return m;
			}
		}
		return null;
	}

	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		MethodInfo method = FindMethod();
		if (method == null) return false;
		ParameterInfo[] infos = method.GetParameters();
		Parameter[] slots = parameters;
		object[] args = new object[infos.Length];
		for (int i = 0; i < infos.Length; i++)
		{
			object value = i < slots.Length ? slots[i].obj : null;
			Type type = infos[i].ParameterType;
			if (value == null && type.IsValueType) value = Activator.CreateInstance(type);
			args[i] = value;
		}
		try
		{
			method.Invoke(mTarget, args);
		}
		catch (TargetInvocationException e)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	bool SameAs(EventDelegate other)
	{
		if (other == null) return false;
		if (ReferenceEquals(this, other)) return true;
		if (mCallback != null || other.mCallback != null) return mCallback != null && mCallback.Equals(other.mCallback);
		return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
	}

	/// <summary>Runs every delegate in the list; the list may change while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// Unlike NGUI, this run removes no one-shot delegates, since this stub keeps no one-shot
		// flag.
		for (int i = 0; i < list.Count; i++)
		{
			EventDelegate del = list[i];
			if (del != null) del.Execute();
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		foreach (EventDelegate d in list)
		{
			if (del.SameAs(d)) return d;
		}
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
		{
			if (ev.SameAs(d)) return;
		}
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		EventDelegate probe = new EventDelegate(callback);
		for (int i = 0; i < list.Count; i++)
		{
			if (probe.SameAs(list[i]))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
