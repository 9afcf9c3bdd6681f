// Stand-in for Stan's Assets' GP_SnapshotConflict: two versions of a cloud save, one to be kept.
public class GP_SnapshotConflict
{
    public GP_Snapshot Snapshot;
    public GP_Snapshot ConflictingSnapshot;

    public void Resolve(GP_Snapshot snapshot)
    {
    }
}
