// Stand-in for the Prime31 MessageKit messenger (the library is not rebuilt), written from the calls in src/:
// observers by int message id; a post calls, on the posting thread, the observers registered when it begins.
using System;
using System.Collections.Generic;

namespace Prime31.MessageKit
{
	class Observers<THandler>
	{
		readonly Dictionary<int, List<THandler>> _byId = new Dictionary<int, List<THandler>>();

		public void add(int messageType, THandler handler)
		{
			lock (_byId)
			{
				if (!_byId.TryGetValue(messageType, out var list))
					_byId[messageType] = list = new List<THandler>();
				list.Add(handler);
			}
		}

		public void remove(int messageType, THandler handler)
		{
			lock (_byId)
				if (_byId.TryGetValue(messageType, out var list))
					list.Remove(handler);
		}

		public THandler[] get(int messageType)
		{
			lock (_byId)
				return _byId.TryGetValue(messageType, out var list) ? list.ToArray() : Array.Empty<THandler>();
		}
	}

	public static class MessageKit
	{
		static readonly Observers<Action> _observers = new Observers<Action>();

		public static void addObserver(int messageType, Action handler) => _observers.add(messageType, handler);
		public static void removeObserver(int messageType, Action handler) => _observers.remove(messageType, handler);

		public static void post(int messageType)
		{
			foreach (var handler in _observers.get(messageType))
				handler();
		}
	}

	public static class MessageKit<T>
	{
		static readonly Observers<Action<T>> _observers = new Observers<Action<T>>();

		public static void addObserver(int messageType, Action<T> handler) => _observers.add(messageType, handler);
		public static void removeObserver(int messageType, Action<T> handler) => _observers.remove(messageType, handler);

		public static void post(int messageType, T param)
		{
			foreach (var handler in _observers.get(messageType))
				handler(param);
		}
	}
}
