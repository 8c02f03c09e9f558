using System.Collections.Generic;
using data_kasa;
using main;

namespace game_kasa
{
    /// <summary>
    /// The route graph that people walk. Its nodes are the MovePoints of the cells that join
    /// floors: both ends of every stair and escalator and every elevator cell. They are linked
    /// upward (a step, or an elevator cell with the one above it) and along each floor to the
    /// nearest such point on either side within a run of built cells (floor 5, the ground, is one
    /// run). HumanManager links its own start and goal points into the graph around a search.
    /// </summary>
    public class TempNode
    {
        /// <summary>
        /// Costs of the links, tuned in the debug form (1 to 100). Along a floor a link costs
        /// COST_ROUTE per cell; HumanManager links its start and goal points at 1 per cell.
        /// </summary>
        public static int COST_ROUTE = 1;
        public static int COST_STAIR_1 = 3;
        public static int COST_STAIR_2 = 3;
        public static int COST_ESCALATOR = 2;
        /// <summary>Per floor of an elevator ride.</summary>
        public static int COST_ELEVATOR = 2;

        // Bits of MovePoint.flg_connect; Human_K tests bit 2 of a route entry for an elevator.
        private const int CONNECT_STEP = 1;
        private const int CONNECT_ELEVATOR = 2;

        private static TempNode instance = null;

        /// <summary>The MovePoints that a search may visit.</summary>
        public java.util.Vector node = new java.util.Vector();

        public static TempNode GetInstance()
        {
            if (instance == null)
            {
                instance = new TempNode();
            }
            return instance;
        }

        /// <summary>
        /// Rebuilds the whole graph from the map, with the current costs. It reads the chip ids,
        /// not the chip references, so it also works halfway through Map.Deserialize.
        /// </summary>
        public void SetMovePathData()
        {
            Tenant[][] tenant = Map.GetInstance().tenant;
            node.RemoveAllElements();
            for (int floor = 0; floor < Map.FLOOR_MAX; floor++)
            {
                for (int hno = 0; hno < Map.HOUSENUMBER_MAX; hno++)
                {
                    MovePoint mp = tenant[floor][hno].move_point;
                    mp.edges_to.RemoveAllElements();
                    mp.edges_cost.RemoveAllElements();
                    mp.flg_connect = 0;
                }
            }

            ChipModel[] models = AppData.GetInstance().chipModels_K_;
            for (int floor = 0; floor < Map.FLOOR_MAX; floor++)
            {
                for (int hno = 0; hno < Map.HOUSENUMBER_MAX; hno++)
                {
                    Tenant t = tenant[floor][hno];
                    if (!t.flg_exist)
                    {
                        continue;
                    }
                    // A step is registered once, from its anchor cell.
                    if (t.chip_stepId != -1 && hno == t.body_x[1] && floor == t.body_y[1])
                    {
                        ChipModel step = models[t.chip_stepId];
                        if (step.type_ == Tenant.TYPE_STAIR || step.type_ == Tenant.TYPE_ESCALATOR)
                        {
                            ConnectStep(step, hno, floor, t.direct);
                        }
                    }
                    if (t.chip_tenantId != -1 && models[t.chip_tenantId].type_ == Tenant.TYPE_ELEVATOR)
                    {
                        ConnectElevator(hno, floor);
                    }
                }
            }
            for (int floor = 0; floor < Map.FLOOR_MAX; floor++)
            {
                LinkFloor(floor);
            }
        }

        /// <summary>
        /// Registers the stair or escalator step_model whose anchor cell is (address_x, address_y),
        /// facing direct. After a load or the first floors the whole graph is rebuilt from the map
        /// (SetMovePathData), which also drops a graph left from another game.
        /// </summary>
        public void Build_step(ChipModel step_model, int address_x, int address_y, int direct)
        {
            ConnectStep(step_model, address_x, address_y, direct);
            LinkFloor(address_y);
            if (address_y + 1 < Map.FLOOR_MAX)
            {
                LinkFloor(address_y + 1);
            }
        }

        /// <summary>Registers the elevator cell (address_x, address_y); see Build_step.</summary>
        public void Build_elevator(int address_x, int address_y)
        {
            ConnectElevator(address_x, address_y);
            LinkFloor(address_y);
        }

        /// <summary>
        /// The cheapest route from start to goal over the points in node, or null when there is
        /// none. Each entry is {column, floor, flg_connect} of one point; the goal is element 0 and
        /// start the last element, as Human_K.Move_driveRoute consumes it from the end.
        /// </summary>
        public java.util.Vector GetRouteData(MovePoint start, MovePoint goal)
        {
            Dictionary<MovePoint, int> index;
            int[] dist;
            int[] prev;
            if (!Search(start, out index, out dist, out prev))
            {
                return null;
            }
            int g;
            if (!index.TryGetValue(goal, out g) || dist[g] == int.MaxValue)
            {
                return null;
            }
            return MakeRoute(g, prev);
        }

        /// <summary>
        /// The cheapest route from start to any point on the ground floor (Map.OFF_GFLOOR), in the
        /// same form as GetRouteData, or null when the ground cannot be reached.
        /// </summary>
        public java.util.Vector GetRouteDataReturn(MovePoint start)
        {
            Dictionary<MovePoint, int> index;
            int[] dist;
            int[] prev;
            if (!Search(start, out index, out dist, out prev))
            {
                return null;
            }
            int best = -1;
            for (int i = 0; i < dist.Length; i++)
            {
                MovePoint p = (MovePoint)node.ElementAt(i);
                if (p.address[1] != Map.OFF_GFLOOR || dist[i] == int.MaxValue)
                {
                    continue;
                }
                if (best == -1 || dist[i] < dist[best])
                {
                    best = i;
                }
            }
            if (best == -1)
            {
                return null;
            }
            return MakeRoute(best, prev);
        }

        /// <summary>
        /// Dijkstra from start over the points in node (links to points outside node are
        /// ignored). dist and prev are indexed like node; false when start is not in node.
        /// </summary>
        private bool Search(MovePoint start, out Dictionary<MovePoint, int> index, out int[] dist, out int[] prev)
        {
            int n = node.Size();
            index = new Dictionary<MovePoint, int>();
            dist = new int[n];
            prev = new int[n];
            for (int i = 0; i < n; i++)
            {
                MovePoint p = (MovePoint)node.ElementAt(i);
                if (!index.ContainsKey(p))
                {
                    index[p] = i;
                }
                dist[i] = int.MaxValue;
                prev[i] = -1;
            }
            int s;
            if (start == null || !index.TryGetValue(start, out s))
            {
                return false;
            }

            bool[] done = new bool[n];
            PriorityQueue<int, int> queue = new PriorityQueue<int, int>();
            dist[s] = 0;
            queue.Enqueue(s, 0);
            int u;
            int d;
            while (queue.TryDequeue(out u, out d))
            {
                if (done[u])
                {
                    continue;
                }
                done[u] = true;
                MovePoint p = (MovePoint)node.ElementAt(u);
                for (int k = 0; k < p.edges_to.Size(); k++)
                {
                    int v;
                    if (!index.TryGetValue((MovePoint)p.edges_to.ElementAt(k), out v) || done[v])
                    {
                        continue;
                    }
                    int cost = ((java.lang.JInteger)p.edges_cost.ElementAt(k)).IntValue();
                    if (d + cost < dist[v])
                    {
                        dist[v] = d + cost;
                        prev[v] = u;
                        queue.Enqueue(v, dist[v]);
                    }
                }
            }
            return true;
        }

        private java.util.Vector MakeRoute(int goal_index, int[] prev)
        {
            java.util.Vector route = new java.util.Vector();
            for (int i = goal_index; i != -1; i = prev[i])
            {
                MovePoint p = (MovePoint)node.ElementAt(i);
                route.AddElement(new int[] { p.address[0], p.address[1], p.flg_connect });
            }
            return route;
        }

        /// <summary>
        /// Joins the two ends of a step one floor apart. A step size_yoko_ cells wide is entered
        /// below at its left column and comes out above at its right column when direct is 0, the
        /// other way round when it is 1 (Human_K checks the same columns on an escalator).
        /// </summary>
        private void ConnectStep(ChipModel step, int address_x, int address_y, int direct)
        {
            Tenant[][] tenant = Map.GetInstance().tenant;
            int upper_y = address_y + 1;
            if (upper_y >= Map.FLOOR_MAX)
            {
                return;
            }
            int last_x = System.Math.Min(address_x + System.Math.Max(step.size_yoko_, 1) - 1, Map.HOUSENUMBER_MAX - 1);
            int lower_x = address_x;
            int upper_x = last_x;
            if (direct == 1)
            {
                lower_x = last_x;
                upper_x = address_x;
            }
            // A step into an empty cell leads nowhere; the ground floor is always walkable.
            if (!tenant[upper_y][upper_x].flg_exist && upper_y != Map.OFF_GFLOOR)
            {
                return;
            }
            MovePoint lower = tenant[address_y][lower_x].move_point;
            MovePoint upper = tenant[upper_y][upper_x].move_point;
            lower.upper_address[0] = upper_x;
            lower.upper_address[1] = upper_y;
            upper.downer_address[0] = lower_x;
            upper.downer_address[1] = address_y;
            AddNode(lower, CONNECT_STEP);
            AddNode(upper, CONNECT_STEP);

            int cost = COST_STAIR_1;
            if (step.type_ == Tenant.TYPE_ESCALATOR)
            {
                cost = COST_ESCALATOR;
            }
            else if (step.id_ == Tenant.TENANT_ID_STAIRS2)
            {
                cost = COST_STAIR_2;
            }
            Link(lower, upper, cost);
        }

        /// <summary>Makes the cell a node and links it with the elevator cells just above and below.</summary>
        private void ConnectElevator(int address_x, int address_y)
        {
            Tenant[][] tenant = Map.GetInstance().tenant;
            MovePoint mp = tenant[address_y][address_x].move_point;
            AddNode(mp, CONNECT_ELEVATOR);
            for (int dy = -1; dy <= 1; dy += 2)
            {
                int y = address_y + dy;
                if (y < 0 || y >= Map.FLOOR_MAX)
                {
                    continue;
                }
                MovePoint other = tenant[y][address_x].move_point;
                if ((other.flg_connect & CONNECT_ELEVATOR) != 0)
                {
                    Link(mp, other, COST_ELEVATOR);
                }
            }
        }

        /// <summary>
        /// Replaces the links along one floor: each node is linked to the next node to its right
        /// within the same run of built cells.
        /// </summary>
        private void LinkFloor(int floor)
        {
            Tenant[] row = Map.GetInstance().tenant[floor];
            for (int hno = 0; hno < Map.HOUSENUMBER_MAX; hno++)
            {
                MovePoint mp = row[hno].move_point;
                for (int i = mp.edges_to.Size() - 1; i >= 0; i--)
                {
                    if (((MovePoint)mp.edges_to.ElementAt(i)).address[1] == floor)
                    {
                        mp.edges_to.RemoveElementAt(i);
                        mp.edges_cost.RemoveElementAt(i);
                    }
                }
            }
            MovePoint left = null;
            for (int hno = 0; hno < Map.HOUSENUMBER_MAX; hno++)
            {
                if (!row[hno].flg_exist && floor != Map.OFF_GFLOOR)
                {
                    left = null;
                    continue;
                }
                MovePoint mp = row[hno].move_point;
                if (mp.flg_connect == 0)
                {
                    continue;
                }
                if (left != null)
                {
                    Link(left, mp, (mp.address[0] - left.address[0]) * COST_ROUTE);
                }
                left = mp;
            }
        }

        private void AddNode(MovePoint mp, int flag)
        {
            mp.flg_connect |= flag;
            if (node.IndexOf(mp) == -1)
            {
                node.AddElement(mp);
            }
        }

        /// <summary>Links a and b both ways at cost, unless they are linked already.</summary>
        private void Link(MovePoint a, MovePoint b, int cost)
        {
            if (a.edges_to.IndexOf(b) == -1)
            {
                a.edges_to.AddElement(b);
                a.edges_cost.AddElement(new java.lang.JInteger(cost));
            }
            if (b.edges_to.IndexOf(a) == -1)
            {
                b.edges_to.AddElement(a);
                b.edges_cost.AddElement(new java.lang.JInteger(cost));
            }
        }
    }
}
