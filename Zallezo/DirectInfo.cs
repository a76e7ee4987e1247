/*
 * Builds a direct record from the m_direct rows with this directId, sorted by direct_order. Orders
 * 3, 1, 2 become 1, 2, 3, and the name comes from the lowest. With no rows, name stays null and
 * vfxList stays empty.
 */
using System;
using System.Collections.Generic;

namespace Zallezo
{
	public class DirectInfo{
		public int directId;
		public List<DirectVfxInfo> vfxList;
		public	string name;

		public DirectInfo(int directId, LocalMasterManager.MasterData master) {
			this.directId = directId;
			this.vfxList = new List<DirectVfxInfo>();
			
			List<Entity_m_direct.Param> paramList = master.m_direct.param.FindAll(delegate(Entity_m_direct.Param a) {
				return (a.direct_id == directId);
			});
			
			if(paramList.Count > 0){
				//必ずソート
				paramList.Sort(delegate(Entity_m_direct.Param a, Entity_m_direct.Param b) {
					return a.direct_order - b.direct_order;
				});
				
				this.name = paramList[0].name;
			}
			
			foreach (Entity_m_direct.Param param in paramList) {
				DirectVfxInfo vfxInfo = new DirectVfxInfo(param.vfx_id, master);
				
				// Entries whose DirectVfxInfo resolves to vfxId 0 are left out.
				if(vfxInfo.vfxId != 0){
					vfxList.Add(vfxInfo);
				}
			}
			
		}
	}
}
