// Stand-in for Stan's Assets' GP_Snapshot: a cloud save and its description.
public class GP_Snapshot
{
    public GP_SnapshotMeta meta;
    public string stringData;
}
