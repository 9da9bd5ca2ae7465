using UnityEngine;
using System.Threading;

public class ThreadInfo
{
    public string name;
    public int start, end;
    public AutoResetEvent pauseevent;
    public Thread _thread;

}
public class MeshMove : MonoBehaviour {

    Mesh mesh;
    Vector3[] verts;
    // we will create this many _Thread controlers that go from start end index.
    public int Cores=4;

    ThreadInfo[] threads;

    bool isRunning = true;

	// Use this for initialization
	void Start () 
    {
        // Basically, I needed a way to access the Mesh's 
        // vertices, and an easy way is to use a MeshFilter
        MeshFilter meshFilter = this.GetComponent<MeshFilter>();
        mesh = meshFilter.mesh;
        verts = mesh.vertices;
	}
	

	void LateUpdate () 
    {
        // we need to create the threads
        if (threads == null) 
        {
            MakeThreads();
        }
        // lets seperate the verticies into chucks,  lets see how fast this is,
        // no algorithm here to evenly distribute the verticies
        int step = verts.Length / Cores;

        int startIdx = 0;
        // set the starting state of the threads.
        for (int i = 0; i < Cores; i++)
        {
            threads[i].start = startIdx;
            threads[i].end = startIdx + step;
            startIdx += step;
        }
        // catch any left over
        threads[Cores - 1].end = verts.Length;
        // signal and start the work.
        for (int i = 0; i < Cores; i++) 
        {
            threads[i].pauseevent.Set();
        }
        // Needs to check when all the threads are done
        bool areWeStillWorking = false;
        do
        {
            areWeStillWorking = false;
            for (int i = 0; i < Cores; i++)
            {
                // A worker sets end to 0 when its range is done, so this loop spins until every
                // range reports 0. An empty range with end 0 counts as done at once.
                if (threads[i].end >0) 
                {
                    areWeStillWorking = true;
                    break;
                }
            }
            // Gives up the rest of the time slice to the workers between checks.
            if (areWeStillWorking) Thread.Sleep(0);

        } while (areWeStillWorking);


		// Workers change verts in place, so the mesh is only written after every range is
		// finished.
		mesh.vertices = verts;
        
	}

    void MakeThreads()
    {
        if (Cores <= 0)
        {
            return;
        }
        isRunning = true;

        threads = new ThreadInfo[Cores];
        // i broke this up into to two parts, creating the _Thread and paused, the
        // Next step is to start them running and letting them go waited and work.
        for (int i = 0; i < Cores; i++)
        {
            threads[i] = new ThreadInfo();
            threads[i].name = "ThreadID " + i;
            threads[i].pauseevent = new AutoResetEvent(false);
            threads[i]._thread = new Thread(new ParameterizedThreadStart(DoWork));
        }
        // Kicking off the threads.
        for (int i = 0; i < Cores; i++)
        {
            threads[i]._thread.Start(threads[i]);
        }
    }
    void DoWork(System.Object info)
    {
        ThreadInfo data = (ThreadInfo)info;
        while (isRunning)
        {
            // Each Set releases exactly one wait, so a worker makes one pass per frame.
            data.pauseevent.WaitOne(Timeout.Infinite);
            if (data.end > 0)
            {
                for (int i = data.start; i < data.end; i++)
                {
                    verts[i] += Vector3.one * 0.001f;
                }
                data.end = 0; // flag as done w
            }
        }
    }
    //clean up the threads when MonoBehavior is closed.
    void OnDisable()
    {
        isRunning = false;
        if (threads != null)
        {
            for (int i = 0; i < threads.Length; i++)
            {
                // Releases workers blocked in WaitOne so they see isRunning false and leave their
                // loop.
                threads[i].pauseevent.Set(); // give it a kick to end even though it will never happen.
                threads[i]._thread.Join();
            }
            threads = null;
        }
    }
}
