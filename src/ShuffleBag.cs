/*
 * Hands out items in random order, using each item once before reshuffling; the manager keeps bags
 * by name and keeps the first bag when a name is created again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShuffleBag<T>
{
    T[] m_ItemList;
    int m_Num;
    int m_UseIndex;
    System.Random rand;

    public ShuffleBag(params T[] items)
    {
        m_ItemList = items;
        m_Num = m_ItemList.Length;
        m_UseIndex = 0;
        rand = new System.Random();
        shuffleItem();
    }
    public T GetShuffleItem()
    {
        T item = m_ItemList[m_UseIndex];

        ++m_UseIndex;

        // The reshuffle comes right after the last item is handed out, so a new cycle can begin
        // with the item that ended the last one.
        if (m_UseIndex >= m_Num)
        {
            shuffleItem();
            m_UseIndex = 0;
        }

        return item;
    }
    public void ForceShuffle()
    {
        shuffleItem();
        m_UseIndex = 0;
    }
    void shuffleItem()
    {
        for (int i = 0; i < m_Num; i++)
        {
            // Fisher–Yates from the end: step i picks from the first m_Num−i slots and swaps that
            // item into slot m_Num−i−1.
            int num = rand.Next(0, m_Num - i);
            T tmp = m_ItemList[m_Num - i - 1];
            m_ItemList[m_Num - i - 1] = m_ItemList[num];
            m_ItemList[num] = tmp; 
        }
    }
}

public class ShuffleBagManager<T>
{
    Dictionary<string, ShuffleBag<T>> m_ShuffleBagMap;
    public ShuffleBagManager()
    {
        m_ShuffleBagMap = new Dictionary<string, ShuffleBag<T>>();
    }
    public bool CreateShuffleBag(string name, params T[] items)
    {
        if (m_ShuffleBagMap.ContainsKey(name))
        {
            return false;
        }
        ShuffleBag<T> bag = new ShuffleBag<T>(items);
        m_ShuffleBagMap.Add(name, bag);
        return true;
    }
    public T GetShuffle(string name)
    {
        if (!m_ShuffleBagMap.ContainsKey(name))
        {
            // For int, the default is 0, which is also a real item in the bags PrefabInterface
            // creates.
            return default(T);
        }
        return m_ShuffleBagMap[name].GetShuffleItem();
    }

    public void ForceShuffle(string name)
    {
        if (!m_ShuffleBagMap.ContainsKey(name))
        {
            return;
        }
        m_ShuffleBagMap[name].ForceShuffle();
    }
}
