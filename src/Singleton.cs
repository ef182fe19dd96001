/*
 * One shared instance per type, made on first use. A class that derives from Singleton<itself> is
 * reached both as T.Instance and as Singleton<T>.Instance, and both give the same object.
 */
public class Singleton<T> where T : class, new()
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new T();
            }
            return m_instance;
        }
    }
}
