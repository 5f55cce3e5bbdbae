/*
 * Declares six enum keys, starting with ActorGroupId at value zero.
 */
using Alrinor.ObtaVia.Core.Data.Project;

namespace Alrinor.ObtaVia.Core
{
	public enum ActorGroupKey
	{ 
		ActorGroupId,
        TpsSensorId,
        TpsPointGroupId,
        GenericSensorId,
        ActionId,
        NextEventTrigger
	};
}
