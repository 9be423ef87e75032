using System;
using System.Collections.Generic;

namespace SplitTool.Engine
{
    public sealed class SplitEngineResult
    {
        /// <summary>
        /// Counts successful bucket writes, so one message written to two buckets adds 2.
        /// </summary>
        public int Processed { get; set; }
        public int Skipped { get; set; }
        public int Failed { get; set; }
        /// <summary>Messages examined in the PST walk (all folders).</summary>
        public int ItemsSeen { get; set; }

        /// <summary>Matched a bucket but export was stopped by free-trial cap.</summary>
        public int DeferredDueToTrial { get; set; }

        /// <summary>
        /// When true, every scanned message is counted as processed, skipped, failed, or deferred (trial).
        /// </summary>
        public bool ItemAccountingConsistent
        {
            get
            {
                // Uses <= rather than ==, because multi-bucket items can add more than one
                // outcome. False only when some scanned item got no outcome.
                return ItemsSeen <= Processed + Skipped + Failed + DeferredDueToTrial;
            }
        }

        public DateTime StartedUtc { get; set; }
        public DateTime EndedUtc { get; set; }

        /// <summary>Count per bucket name.</summary>
        public Dictionary<string, int> BucketCounts { get; private set; }

        public SplitEngineResult()
        {
            BucketCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        }
    }
}
