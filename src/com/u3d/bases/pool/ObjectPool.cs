using System;
using System.Collections.Generic;
using com.u3d.bases.interfaces;

namespace com.u3d.bases.pool {

/// <summary>
/// The pooled objects of one class. get hands out a put-back object, or a new instance of the
/// class (found by full or short name) when none is waiting.
/// </summary>
public class ObjectPool {

	private string className;
	private Stack<IPoolable> items = new Stack<IPoolable>();

	public ObjectPool(string className) {
		this.className = className;
	}

	public IPoolable get() {
		if (items.Count > 0) {
			return items.Pop();
		}
		return (IPoolable)Activator.CreateInstance(findType());
	}

	public void put(IPoolable poolable) {
		items.Push(poolable);
	}

	private Type findType() {
		foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
			foreach (Type type in assembly.GetTypes()) {
				if (type.FullName == className || type.Name == className) {
					return type;
				}
			}
		}
		throw new InvalidOperationException("ObjectPool: no class named " + className);
	}
}

}
