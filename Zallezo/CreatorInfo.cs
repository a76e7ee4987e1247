/*
 * Creator id and signature record. The master-data constructor takes the first m_creator row with
 * a matching creator_id, and with no match creatorId stays 0 and signature stays null.
 */
namespace Zallezo
{
	public class CreatorInfo {
		public int creatorId;
		public string signature;
		
		public CreatorInfo() {
		}

		public CreatorInfo (int creatorId, LocalMasterManager.MasterData master) {
			Entity_m_creator.Param param = master.m_creator.param.Find(delegate(Entity_m_creator.Param a) { 
				return a.creator_id == creatorId; 
			});

			if (param != null) {
				this.creatorId = param.creator_id;
				this.signature = param.signature;
			}
		}
	}
}
