using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Opens and closes the pages. A page is built on its first show and kept when closed; allPages
/// holds it under its class name and gives null for a page never shown.
/// </summary>
public static class PageMgr
{
    public static Func<string, Object> delegateSyncLoadUI;

    public static Hashtable allPages = new Hashtable();

    public static void ShowPage<T>() where T : UIPage, new()
    {
        ShowPage<T>(null);
    }

    public static void ShowPage<T>(object pageData) where T : UIPage, new()
    {
        string pageName = typeof(T).Name;
        UIPage page = allPages[pageName] as UIPage;
        if (page == null)
        {
            page = new T();
            allPages[pageName] = page;
        }
        page.Show(pageData);
    }

    /// <summary>
    /// Hides the page and keeps it; closing a page that is not showing does nothing.
    /// </summary>
    public static void ClosePage<T>() where T : UIPage, new()
    {
        UIPage page = allPages[typeof(T).Name] as UIPage;
        if (page != null && page.isActive())
        {
            page.Close();
        }
    }

    public static T GetPage<T>() where T : UIPage, new()
    {
        return allPages[typeof(T).Name] as T;
    }

    public static bool isPageVisible<T>() where T : UIPage, new()
    {
        UIPage page = allPages[typeof(T).Name] as UIPage;
        return page != null && page.isActive();
    }

    public static Object LoadUI(string path)
    {
        if (delegateSyncLoadUI != null)
        {
            return delegateSyncLoadUI(path);
        }
        return Resources.Load(path);
    }
}
