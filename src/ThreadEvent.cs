/*
 * Two plain data holders: ThreadEvent pairs a key with a parameter list, and NotiData pairs a name
 * with one parameter.
 */
using System.Collections.Generic;

public class ThreadEvent
{
    public string Key;
    public List<object> Params = new List<object>();
}

public class NotiData
{
    public string Name;
    public object Param;

    public NotiData (string name,object param)
    {
        this.Name = name;
        this.Param = param;
    }
}
