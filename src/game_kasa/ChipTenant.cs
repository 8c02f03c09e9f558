namespace game_kasa
{
    /// <summary>
    /// Names for the values of ChipModel.type_ and ChipModel.kind_ that SpFloor tests.
    /// </summary>
    public class ChipTenant
    {
        public enum TYPE
        {
            // No chip type: the -1 that marks an empty chip id.
            NULL = -1,
            // The plain floor (route) chip that the store is laid on: Tenant.TYPE_ROUTE.
            BASE = data_kasa.Tenant.TYPE_ROUTE,
        }

        public enum KIND
        {
            // Equipment (設備) shops, which lend their bonus to the other shops on the floor:
            // TenantData.KIND_EQUIPMENT.
            PLAY = data_kasa.TenantData.KIND_EQUIPMENT,
        }
    }
}
