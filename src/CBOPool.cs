/*
 * Creates size objects up front and hands them out round-robin. After the last slot it wraps to
 * slot 0, and each object gets Reinit before it is returned.
 */
using System;

public class CBOPool<T> where T : ICBOPoolObject, new()
{
    int Size;
    int Index;
    T[] Buffer;

    public CBOPool(int size)
    {
        Size = size;
        Buffer = new T[size];

        for (int i = 0; i < Size; ++i)
        {
            Buffer[i] = new T();
        }
    }

    public T Spawn()
    {
        var res = Buffer[Index];
        Index++;
        if (Index >= Size)
        {
            Index = 0;
        }

        res.Reinit();

        return res;
    }
}
