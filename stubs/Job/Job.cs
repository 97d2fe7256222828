// Stands in for the Job coroutine wrapper (P31 Job): runs an IEnumerator as an engine coroutine that can be killed.
using System;
using System.Collections;
using UnityEngine;

public class Job
{
    public event Action<bool> jobComplete;
    public bool running { get; private set; }

    readonly IEnumerator coroutine;
    bool killed, stepping, finished;
    MonoBehaviour owner;
    Coroutine handle;

    public static Job make(IEnumerator coroutine, bool shouldStart) { return new Job(coroutine, shouldStart); }

    public Job(IEnumerator coroutine) : this(coroutine, true) { }

    public Job(IEnumerator coroutine, bool shouldStart)
    {
        this.coroutine = coroutine;
        if (shouldStart) start();
    }

    public void start()
    {
        if (running || finished) return;
        running = true;
        owner = JobManager.Instance;
        handle = owner.StartCoroutine(DoWork());
    }

    public void kill()
    {
        if (!running) return;
        killed = true;
        running = false;
        if (stepping) return; // killed from inside its own step: DoWork ends when the step returns
        if (handle != null && owner != null) owner.StopCoroutine(handle);
        Finish();
    }

    IEnumerator DoWork()
    {
        yield return null; // the first step runs on the next frame
        while (running)
        {
            bool more;
            stepping = true;
            try { more = coroutine.MoveNext(); }
            catch { stepping = false; running = false; Finish(); throw; }
            stepping = false;
            if (!running || !more) break;
            yield return coroutine.Current;
        }
        running = false;
        Finish();
    }

    void Finish()
    {
        if (finished) return;
        finished = true;
        if (jobComplete != null) jobComplete(killed);
    }

    class JobManager : MonoBehaviour
    {
        static JobManager instance;
        public static JobManager Instance
        {
            get
            {
                if (instance == null)
                {
                    // Like P31's, an object of the scene that is loaded: loading another scene ends its jobs.
                    var go = new GameObject("~JobManager");
                    instance = go.AddComponent<JobManager>();
                }
                return instance;
            }
        }
    }
}
