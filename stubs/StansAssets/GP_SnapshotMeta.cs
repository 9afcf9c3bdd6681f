// Stand-in for Stan's Assets' GP_SnapshotMeta: a cloud save's description.
public class GP_SnapshotMeta
{
    public string Title;
    public string Description;
    public long LastModifiedTimestamp;
}
