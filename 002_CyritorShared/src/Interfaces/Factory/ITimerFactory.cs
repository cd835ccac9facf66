using System;
using System.Threading;

namespace Cyritor.Shared.Interfaces.Factory
{
    public interface ITimerFactory
    {
        Timer CreateTimer(TimerCallback callback, object state, TimeSpan dueTime, TimeSpan period);

        TimerCallback GetTimerCallback(Timer timer);
    }
}
