// Stand-in of the app store's billing: it answers a moment later, and unpaid; only a test's own call to
// MarkPaid makes a product owned.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace Store
{
    public static class AppStore
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        // Tests only.
        public static void MarkPaid(string product) => paid.Add(product);
        public static void Clear() => paid.Clear();

        public static void Buy(string product, Action<bool> owned)
        {
            Console.WriteLine("store: buy " + product);
            Answer(() => owned(paid.Contains(product)));
        }

        public static void Restore(Action<string[]> owned)
        {
            Console.WriteLine("store: restore purchases");
            Answer(() => owned(paid.ToArray()));
        }

        static void Answer(TweenCallback answer) => DOTween.Sequence().AppendInterval(1.5f).AppendCallback(answer);
    }
}
