// Stand-in for the UniRx library (UniRx, UniRx.Triggers): hands on to System.Reactive, on a scheduler
// that the frame loop advances by scaled time, so a pause stops the timers.
using System;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        internal static HistoricalScheduler scheduler = new HistoricalScheduler();

        public static IObservable<long> Interval(TimeSpan period) { return Rx.Interval(period, scheduler); }

        public static IObservable<long> Timer(TimeSpan dueTime) { return Rx.Timer(dueTime, scheduler); }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) { return Rx.TakeWhile(source, predicate); }

        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            // A null target throws here. UniRx ends the sequence at once for a null component.
            return Rx.TakeUntil(source, Triggers.ObservableTriggerExtensions.OnDestroyAsObservable(target.gameObject));
        }
    }
}

namespace UniRx.Triggers
{
    public class ObservableDestroyTrigger : MonoBehaviour
    {
        internal readonly Subject<System.Reactive.Unit> onDestroy = new Subject<System.Reactive.Unit>();

        private void OnDestroy()
        {
            onDestroy.OnNext(System.Reactive.Unit.Default);
            onDestroy.OnCompleted();
        }
    }

    public static class ObservableTriggerExtensions
    {
        public static IObservable<System.Reactive.Unit> OnDestroyAsObservable(this GameObject gameObject)
        {
            ObservableDestroyTrigger trigger = gameObject.GetComponent<ObservableDestroyTrigger>() ?? gameObject.AddComponent<ObservableDestroyTrigger>();
            return trigger.onDestroy;
        }
    }
}
