/*
 * Record of one history entry: its type, an id, the source permanent's history and a list of
 * target histories.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Zallezo
{
    public class HistoryBase
    {
        public int type;

        public int histoyId;

        public PermanentHistory source;
        public List<PermanentHistory> targets;
        
        public HistoryBase (PermanentHistory origin, List<PermanentHistory> target, int type, int historyID)
        {
            this.type = type;
            this.source = origin;
            this.targets = target;
            this.histoyId = historyID;
        }

        public HistoryBase (PermanentHistory origin, int type, int historyId)
        {
            this.type = type;
            this.source = origin;
            this.histoyId = historyId;
            this.targets = new List<PermanentHistory> ();
        }

        /// <summary>
        /// The copy uses the same targets list object as other, so adding a target through either
        /// entry changes both.
        /// </summary>
        public HistoryBase (HistoryBase other)
        {
            this.type = other.type;
            this.source = other.source;
            this.targets = other.targets;
            this.histoyId = other.histoyId;
        }

        /// <summary>
        /// Unlike the source-only constructor, which starts with an empty list, this one leaves
        /// targets null.
        /// </summary>
        public HistoryBase ()
        {
            this.type = 0;
            this.source = null;
            this.targets = null;
            this.histoyId = 0;
        }
    }
}
