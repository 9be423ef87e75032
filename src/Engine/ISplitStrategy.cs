/*
 * Contract for choosing an output bucket name for each extracted PST item.
 */
using Aspose.Email.Storage.Pst;

namespace SplitTool.Engine
{
    public interface ISplitStrategy
    {
        string GetBucket(object extractedItem, MessageInfo messageInfo, PersonalStorage sourceStore, FolderInfo containingFolder);
    }
}
