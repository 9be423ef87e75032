/*
 * Turns a split-type name into a new ISplitStrategy instance by exact match against six fixed
 * names. TryCreate does the mapping, and IsStrategyBasedSplit reuses it only to ask whether a name
 * is handled, so the two always agree on which names are valid.
 */
using SplitTool;

namespace SplitTool.Engine

{
    public static class StrategyFactory

    {

        /// <summary>
        /// Null, empty or unrecognised names return false with strategy left null. The switch
        /// compares strings exactly and with case, so "DateRange" matches but "daterange" does not.
        /// </summary>
        public static bool TryCreate(string splitType, out ISplitStrategy strategy)

        {

            strategy = null;

            if (string.IsNullOrEmpty(splitType)) return false;

            switch (splitType)

            {

                case "DateRange":

                    strategy = new DateRangeSplitStrategy();

                    return true;

                case "SenderRecipient":

                    strategy = new SenderRecipientSplitStrategy();

                    return true;

                case "CategoryTag":

                    strategy = new CategorySplitStrategy();

                    return true;

                case "Attachment":

                    strategy = new AttachmentSplitStrategy();

                    return true;

                case "SearchFilter":

                    strategy = new SearchFilterSplitStrategy();

                    return true;

                case "ItemType":

                    strategy = new ItemTypeSplitStrategy();

                    return true;

                default:

                    return false;

            }

        }



        /// <summary>
        /// Builds a strategy and then discards it just to answer yes or no.
        /// </summary>
        public static bool IsStrategyBasedSplit(string splitType)

        {

            ISplitStrategy strategy;

            return TryCreate(splitType, out strategy);

        }

    }

}
