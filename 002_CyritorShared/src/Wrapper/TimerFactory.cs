/*
 * Creates threading timers, which start counting at once, and remembers each one's callback so it
 * can later be looked up from the timer.
 */
using System.Collections.Generic;
using System.Threading;
using Cyritor.Shared.Interfaces.Factory;

namespace Cyritor.Shared.Wrapper
{
public class TimerFactory : ITimerFactory
{
private readonly List<Timer> m_timer = new List<Timer>();

private readonly Dictionary<Timer, TimerCallback> m_timerCallbacks =
new Dictionary<Timer, TimerCallback>();

public Timer CreateTimer(TimerCallback callback, object state, System.TimeSpan dueTime,
System.TimeSpan period)
{
Timer result = new Timer(callback, state, dueTime, period);
this.m_timer.Add(result);
this.m_timerCallbacks.Add(result, callback);

return result;
}

/// <summary>
/// Throws KeyNotFoundException for a timer this factory did not create.
/// </summary>
public TimerCallback GetTimerCallback(Timer timer)
{
return this.m_timerCallbacks[timer];
}
}
}
