/*
 * Keeps a stack of reusable T objects filled at construction. Spawn pops the last one, or builds a
 * new one when the stack is empty, and calls Reinit on it. Despawn pushes an object back.
 */
using System;
using System.Collections.Generic;

public class ObjectPool<T> where T : ICBOPoolObject, new() {
    List<T> Buffer;

    public ObjectPool(int size) {
        Buffer = new List<T>(size);
        for (int i = 0; i < size; i++) {
            Buffer.Add(new T());
        }
    }

    public T Spawn() {
        T newT = default(T);
        if (Buffer.Count > 0) {
            newT = Buffer[Buffer.Count - 1];
            Buffer.RemoveAt(Buffer.Count - 1);
        }
        else {
            newT = new T();
        }

        newT.Reinit();

        return newT;
    }

    public void Despawn(T obj) {
        Buffer.Add(obj);
    }
}
