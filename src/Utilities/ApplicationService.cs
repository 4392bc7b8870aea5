/*
 * One shared event aggregator that carries the payload-free sleep and resume events to subscribers
 * such as MainPageViewModel.
 */
using Prism.Events;

namespace TimeYourBites.Utilities
{
    public class ApplicationService
    {
        public static ApplicationService Instance { get; } = new ApplicationService();

        public IEventAggregator EventAggregator { get; } = new EventAggregator();
    }

    public class OnSleepEvent : PubSubEvent { }

    public class OnResumeEvent : PubSubEvent { }
}
