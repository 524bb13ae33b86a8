// Stand-in for the Awesome.Worker library's BaseWorker: a timer that calls Elapsed().
using System.Timers;

namespace Awesome.Worker.Base
{
    public abstract class BaseWorker : Timer
    {
        protected BaseWorker(string name, double interval) : base(interval)
        {
            base.Elapsed += (sender, e) => Elapsed();
        }

        public new abstract void Elapsed();
    }
}
