/*
 * Plain data holders describing one card ability. A CardAbilityInfo groups a single boot record
 * with lists of cost, effect and target records. Each cost or effect record can point at
 * AbilityTargetInfo records for what it selects or affects. The default constructors leave every
 * int at zero and every target reference null until a caller assigns one.
 */
using System.Collections.Generic;


namespace Zallezo
{
	public class AbilityBootInfo {
		public int abilityOrder;
		public int abilityType;
		public int abilityOptionValue;

		public AbilityBootInfo() {
			abilityOrder = 0;
			abilityType = 0;
			abilityOptionValue = 0;
		}

		public AbilityBootInfo (int abilityId, LocalMasterManager.MasterData master) {

		}
	}

	public class AbilityCostInfo {
		public int abilityCostType;
		public int abilityCost;
		public AbilityTargetInfo costTarget;

		public AbilityCostInfo () {
			abilityCostType = 0;
			abilityCost = 0;
		}
	}

	public class AbilityEffectInfo {
		public int abilityOrder;
		public int effectType;
		public int effectOptionType;
		public int effectOptionValue;
		public int value1;
		public int value2;
		public AbilityTargetInfo selectTarget;
		public AbilityTargetInfo effectTarget;

		public AbilityEffectInfo() {
			abilityOrder = 0;
			effectType = 0;
			effectOptionType = 0;
			effectOptionValue = 0;
			value1 = 0;
			value2 = 0;
		}
	}

	public class AbilityTargetInfo {
		public int abilityOrder;
		public int targetOrder;
		public int selectType;
		public int targetSide;
		public int targetType;
		public int targetNum;
		public int targetOptionType;
		public int targetOptionValue;

		public AbilityTargetInfo () {
			abilityOrder = 0;
			targetOrder = 0;
			selectType = 0;
			targetSide = 0;
			targetType = 0;
			targetNum = 0;
			targetOptionType = 0;
			targetOptionValue = 0;
		}
	}


	public class CardAbilityInfo {
		public int abilityId;
		public AbilityBootInfo boot;
		public List<AbilityCostInfo> costs;
		public List<AbilityEffectInfo> effects;
		public List<AbilityTargetInfo> targets;

		/// <summary>
		/// Both constructors create the three lists empty and non-null, and always create a boot
		/// record, so callers can Add or read boot without a null check.
		/// </summary>
		public CardAbilityInfo() {
			this.abilityId = 0;
			this.boot = new AbilityBootInfo();
			this.costs = new List<AbilityCostInfo>();
			this.effects = new List<AbilityEffectInfo>();
			this.targets = new List<AbilityTargetInfo>();
		}

		public CardAbilityInfo(int abilityId, LocalMasterManager.MasterData master) {
			this.abilityId = abilityId;
			this.boot = new AbilityBootInfo(abilityId, master);
			this.costs = new List<AbilityCostInfo>();
			this.effects = new List<AbilityEffectInfo>();
			this.targets = new List<AbilityTargetInfo>();
		}
		
		public AbilityTargetInfo GetTarget (int id, LocalMasterManager.MasterData master) {
			AbilityTargetInfo retAbilityTargetInfo = new AbilityTargetInfo();
			return retAbilityTargetInfo;
		}
	}
}
