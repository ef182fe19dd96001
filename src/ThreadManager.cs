/*
 * Runs slow jobs off the main thread, one at a time in the order they were added. The only job is
 * "view_update_download": fetch Params[0] (a URL) and write it to Params[1] (a local file). The
 * result goes only to the job's own callback, as NotiData(key, local file), and that callback is
 * called on the main thread in Update, never from the worker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using UnityEngine;

public class ThreadManager : Manager
{
    private class ThreadJob
    {
        public ThreadEvent Event;
        public Callback<NotiData> Callback;
    }

    private class ThreadResult
    {
        public Callback<NotiData> Callback;
        public NotiData Data;
    }

    private Thread m_thread;
    private bool m_running;
    private readonly object m_lock = new object();
    private Queue<ThreadJob> m_jobs = new Queue<ThreadJob>();
    private Queue<ThreadResult> m_results = new Queue<ThreadResult>();

    public void AddEvent(ThreadEvent ev, Callback<NotiData> func)
    {
        lock (m_lock)
        {
            m_jobs.Enqueue(new ThreadJob { Event = ev, Callback = func });
            if (m_thread == null)
            {
                m_running = true;
                m_thread = new Thread(Run);
                m_thread.IsBackground = true;
                m_thread.Start();
            }
            Monitor.Pulse(m_lock);
        }
    }

    void Update()
    {
        while (true)
        {
            ThreadResult result;
            lock (m_lock)
            {
                if (m_results.Count == 0)
                {
                    return;
                }
                result = m_results.Dequeue();
            }
            if (result.Callback != null)
            {
                result.Callback(result.Data);
            }
        }
    }

    void OnDestroy()
    {
        lock (m_lock)
        {
            m_running = false;
            Monitor.Pulse(m_lock);
        }
    }

    private void Run()
    {
        while (true)
        {
            ThreadJob job;
            lock (m_lock)
            {
                while (m_running && m_jobs.Count == 0)
                {
                    Monitor.Wait(m_lock);
                }
                if (!m_running)
                {
                    return;
                }
                job = m_jobs.Dequeue();
            }

            NotiData data = null;
            switch (job.Event.Key)
            {
                case "view_update_download":
                    data = Download(job.Event);
                    break;
            }

            if (data != null)
            {
                lock (m_lock)
                {
                    m_results.Enqueue(new ThreadResult { Callback = job.Callback, Data = data });
                }
            }
        }
    }

    /// <summary>
    /// Writes the file and reports it; a failed download is logged and not reported.
    /// </summary>
    private NotiData Download(ThreadEvent ev)
    {
        string url = ev.Params[0].ToString();
        string file = ev.Params[1].ToString();
        try
        {
            using (HttpClient client = new HttpClient())
            {
                byte[] bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                File.WriteAllBytes(file, bytes);
            }
        }
        catch (Exception e)
        {
            Debug.LogFormat("download failed: {0} ({1})", url, e.Message);
            return null;
        }
        return new NotiData(ev.Key, file);
    }
}
