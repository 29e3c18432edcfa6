/*
 * Extends BackgroundWorker so a running DoWork can be stopped by aborting its thread. OnDoWork
 * records the current thread, and Abort aborts that thread unless it is blocked waiting, sleeping
 * or joining. A caught abort becomes a cancelled result.
 */
using System.ComponentModel;
using System.Threading;

namespace ObroVik.AddIns.Common
{
  public class AbortableBackgroundWorker : BackgroundWorker
  {
    // Fields
    private Thread _workerThread;

    // Methods
    protected override void OnDoWork(DoWorkEventArgs e)
    {
      this._workerThread = Thread.CurrentThread;
      try
      {
        base.OnDoWork(e);
      }
      catch (ThreadAbortException)
      {
        e.Cancel = true;
        // ResetAbort stops the abort being rethrown at the end of the catch, so the worker
        // completes with Cancel set.
        Thread.ResetAbort();
      }
      finally
      {
        // Once DoWork is over the pool thread runs other work, which Abort must not reach.
        this._workerThread = null;
      }
    }

    public virtual void Abort()
    {
      if (this._workerThread != null)
      {
        if ((this._workerThread.ThreadState & System.Threading.ThreadState.WaitSleepJoin) == System.Threading.ThreadState.WaitSleepJoin)
        {
          return;
        }
        this._workerThread.Abort();
        this._workerThread = null;
      }
    }
  }}
