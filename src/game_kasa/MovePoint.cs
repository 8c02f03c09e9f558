namespace game_kasa
{
    /// <summary>
    /// One point of the route graph: every map cell owns one (Tenant.move_point), and HumanManager
    /// makes short-lived ones for the start and the goal of a search. edges_to holds the linked
    /// MovePoints and edges_cost, at the same index, the cost of each link as a JInteger.
    /// </summary>
    public class MovePoint
    {
        /// <summary>{column, floor} of the cell.</summary>
        public int[] address = new int[2];

        /// <summary>
        /// For the lower end of a stair or escalator, the cell where it comes out one floor up;
        /// for the upper end, downer_address is the lower end. Both start as the cell itself and
        /// keep their last value when the step is removed, so they always index the map.
        /// </summary>
        public int[] upper_address = new int[2];
        public int[] downer_address = new int[2];

        public java.util.Vector edges_to = new java.util.Vector();
        public java.util.Vector edges_cost = new java.util.Vector();

        /// <summary>
        /// Non-zero when the point joins floors, as bits: 1 for an end of a stair or escalator, 2
        /// for an elevator cell. TempNode sets it; the route entries carry it as their flags.
        /// </summary>
        public int flg_connect;

        public MovePoint(int address_x, int address_y)
        {
            address[0] = address_x;
            address[1] = address_y;
            upper_address[0] = address_x;
            upper_address[1] = address_y;
            downer_address[0] = address_x;
            downer_address[1] = address_y;
        }
    }
}
