/*
 * Looks up one row of the master's direct VFX table by id and copies its id, type, file name and
 * name into public fields.
 */
namespace Zallezo
{
    /// <summary>
    /// マスタからParamの情報を取得するクラス
    /// </summary>
    public class DirectVfxInfo
    {

        public int vfxId;
        public int vfxType;
        public string fileName;
        public string name;
        public DirectVfxInfo(int vfxId, LocalMasterManager.MasterData master)
        {
            var data = master.m_direct_vfx.param.Find(a => a.vfx_id == vfxId);
            // When no row matches, every field keeps its default: zero numbers and null strings.
            if (data != null)
            {
                this.vfxId = data.vfx_id;
                this.vfxType = data.vfx_type;
                this.fileName = data.file_name;
                this.name = data.name;
            }
        }
    }
}
