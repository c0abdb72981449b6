using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Unpacks zip archives (Lua packs ".data", resource zips) entry by entry: decompress queues an
/// archive, onEnterFrame hands out entries (file name without folder, bytes) to the archive's callback
/// until the archive's time budget in seconds for this call is used up; the rest follows on the next call.
/// </summary>
public class ZipManager
{
    private class ZipJob
    {
        public ZipArchive zip;
        public int next;
        public zipOutDelegate callBack;
        public float budget;
    }

    private static ZipManager _instance;
    private List<ZipJob> jobs = new List<ZipJob>();

    public static ZipManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new ZipManager();
        }
        return _instance;
    }

    public void decompress(byte[] data, zipOutDelegate callBack, float budget)
    {
        ZipJob job = new ZipJob();
        job.zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read);
        job.callBack = callBack;
        job.budget = budget;
        jobs.Add(job);
    }

    public void onEnterFrame()
    {
        while (jobs.Count > 0)
        {
            ZipJob job = jobs[0];
            Stopwatch watch = Stopwatch.StartNew();
            while (job.next < job.zip.Entries.Count && watch.Elapsed.TotalSeconds < job.budget)
            {
                ZipArchiveEntry entry = job.zip.Entries[job.next++];
                if (entry.Name.Length == 0)
                {
                    continue;
                }
                using (Stream s = entry.Open())
                {
                    MemoryStream ms = new MemoryStream();
                    s.CopyTo(ms);
                    job.callBack(entry.Name, ms.ToArray());
                }
            }
            if (job.next < job.zip.Entries.Count)
            {
                return;
            }
            job.zip.Dispose();
            jobs.RemoveAt(0);
        }
    }
}
