// Stand-in for UnityEngine.Advertisements.ShowOptions: where an ad reports its result.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
