/*
 * Defines special-floor recipes, each a set of three chip ids, and detects three side-by-side
 * tenants on a map row whose chips are exactly those three, in any order. SetSpFloorData rescans a
 * whole floor, and Ch_spFloorMain checks the windows around one new tenant. Both use ChPutTenant
 * to step to a neighbour and Ch_spFloor to match the trio. A match is passed to all three tenants
 * and recorded in PlayerData's found flags; SetDepartSpFloorInfo then rebuilds per-recipe
 * existence flags from every tenant's bits. SetEquipmentBonus spreads bonus bits from play
 * tenants, and SetDepartSpFloorBuild marks found recipes whose three chips are all discovered.
 */
using System;

using kairo;
using kairo.unity.util;
using kairo.unity;
using game_kasa;


namespace data_kasa
{
    public class SpFloor : BaseData
    {

        // *************************************************************
        // tO
        // *************************************************************
        public const int FLAG_INIT = (1 << 0);



        // *************************************************************
        // Xg
        // *************************************************************
        public String name_;
        public int quality_;
        public int topic_;
        public int serving_;
        public int romance_;
        public int income_;
        public int rangeEffect_;
        public String explain_;
        public int buy_price_;
        public int store_lv_;
        /// <summary>
        /// The three chip ids that make up this recipe; Ch_spFloor accepts them in any
        /// left-to-right order.
        /// </summary>
        public int[] spFloorId = new int[3];


	    // *************************************************************
	    // XmĚńÓ
		// *************************************************************
        public SpFloor()
        {
        }
        /// <summary>
        /// Fills the recipe through Load; the parameterless constructor leaves every field at its
        /// default.
        /// </summary>
        public SpFloor(int no, String src)
        {

            Load(no, src);
        }



        // *************************************************************
	    // îďe[^ĚŹÝ
	    // *************************************************************
        public void Load(int no, String src)
        {
            int loop = 0;
            // Columns are consumed in order: id, name, the three recipe chip ids, six integer
            // effect values, the description, price, store level and flag, 15 fields in all.
            String[] ary = StringUtil.Split(src, "\t");
            id_ = java.lang.JInteger.ParseInt(ary[loop++]);
            name_ = ary[loop++];

            spFloorId[0] = java.lang.JInteger.ParseInt(ary[loop++]);
            spFloorId[1] = java.lang.JInteger.ParseInt(ary[loop++]);
            spFloorId[2] = java.lang.JInteger.ParseInt(ary[loop++]);

            quality_		= java.lang.JInteger.ParseInt(ary[loop++]);
            topic_			= java.lang.JInteger.ParseInt(ary[loop++]);
            serving_		= java.lang.JInteger.ParseInt(ary[loop++]);
            romance_		= java.lang.JInteger.ParseInt(ary[loop++]);
            income_			= java.lang.JInteger.ParseInt(ary[loop++]);
            rangeEffect_	= java.lang.JInteger.ParseInt(ary[loop++]);
            explain_		= ary[loop++];
            buy_price_		= java.lang.JInteger.ParseInt(ary[loop++]);
            store_lv_		= java.lang.JInteger.ParseInt(ary[loop++]);
            flag_			= java.lang.JInteger.ParseInt(ary[loop++]);

        }

        /// <summary>
        /// The floor number is used both to match TenantData.parent.floor and as the row index into
        /// the map.
        /// </summary>
        public static void SetSpFloorData(int floor, bool flg_effect)
        {
            Tenant[][] t_map = Map.GetInstance().tenant;
            Tenant tenant = null;
            TenantData td = null;
            Tenant[] base_tenant;
            PlayerData p_data = PlayerData.GetInstance();

            // =0ÉÝč·é|Ř·©
            // ŔÝÝ·tO
            for (int i = 0; i < p_data.tenantData_v.Size(); i++)
            {
                td = (TenantData)p_data.tenantData_v.ElementAt(i);
                if (td.parent.floor != floor)
                {
                    continue;
                }
                // Every tenant on this floor loses its special-floor state first, so trios that no
                // longer line up do not stay marked.
                td.flg_spFloor = (int)TenantData.FLG_SPFLOOR.OFF;
            }
            // =ú»
            base_tenant = new Tenant[2];

            // ÁͧSŤ
            for (int i = 0; i < 30; i++)
            {
                // Checks all 30 columns of the row, skipping cells that are not part of a tenant,
                // have no chip, or have a NULL or BASE chip type.
                tenant = t_map[floor][i];
                if (!tenant.flg_exist)
                {
                    continue;
                }
                if (tenant.chip_tenant == null)
                {
                    continue;
                }
                if (tenant.chip_tenant.type_ == (int)ChipTenant.TYPE.NULL ||
                    tenant.chip_tenant.type_ == (int)ChipTenant.TYPE.BASE)
                {
                    continue;
                }
                // Only a cell whose house_number equals its body_x[0] is processed; every other
                // cell is skipped.
                if (tenant.house_number != tenant.body_x[0])
                {
                    continue;
                }

                // XP[È|ÝÅ·©
                base_tenant[0] = ChPutTenant(tenant, 1);
                // base_tenant[0] is the tenant to the right of this one and base_tenant[1] the
                // next one after it; if either is missing, no trio can form and the column is
                // skipped.
                if (base_tenant[0] == null)
                {
                    continue;
                }
                base_tenant[1] = ChPutTenant(base_tenant[0], 1);
                if (base_tenant[1] == null)
                {
                    continue;
                }


                // XvB
                int ch_result = 0;
                // The scanned tenant goes in the third slot, but Ch_spFloor ignores order, so only
                // the set of three chips matters.
                ch_result = Ch_spFloor(base_tenant[0], base_tenant[1], tenant);

                if (ch_result != -1)
                {
                    // ŚÁÝ·êĐ łm³gŞÁ·újÉXvBÁ»È
                    base_tenant[0].SetSpFloorData(ch_result, flg_effect);
                    // A match passes the recipe index to all three tenants and records the recipe
                    // as found; this path adds no sale points.
                    base_tenant[1].SetSpFloorData(ch_result, flg_effect);
                    tenant.SetSpFloorData(ch_result, flg_effect);

                    PlayerData.GetInstance().spFloor_numFind[ch_result] = true;
                }
            }
            // XvŞã©ńŠ
            SetDepartSpFloorInfo();
        }

        /// <summary>
        /// Recomputes equipment bonus bits for one floor from scratch. Every tenant on the row
        /// loses its bits first, then each play-kind tenant sets its bit on the non-play tenants of
        /// the same floor.
        /// </summary>
        public static void SetEquipmentBonus(int floor, bool flg_ef)
        {
            Tenant[][] t_map = Map.GetInstance().tenant;
            Tenant tenant = null;
            TenantData td = null;
            PlayerData p_data = PlayerData.GetInstance();

            // ŤUŤˇĚőúĽĚüeitOđáķ·é
            for (int i = 0; i < 30; i++)
            {
                tenant = t_map[floor][i];
                if (tenant.tenantData != null)
                {
                    tenant.tenantData.flg_equipBonus = (int)TenantData.FLG_EQUIPBONUS.OFF;
                }
            }
            // ÁͧSŤ
            for (int i = 0; i < 30; i++)
            {
                tenant = t_map[floor][i];
                if (!tenant.flg_exist)
                {
                    continue;
                }
                if (tenant.tenantData == null)
                {
                    continue;
                }
                if (tenant.chip_tenant == null)
                {
                    continue;
                }
                if (tenant.chip_tenant.type_ == (int)ChipTenant.TYPE.NULL ||
                    tenant.chip_tenant.type_ == (int)ChipTenant.TYPE.BASE)
                {
                    continue;
                }
                // Only tenants whose chip kind is PLAY act as sources for the inner loop.
                if (tenant.chip_tenant.kind_ != (int)ChipTenant.KIND.PLAY)
                {
                    continue;
                }
                TenantData build_trg;
                for (int j = 0; j < p_data.tenantData_v.Size(); j++)
                {
                    build_trg = (TenantData)p_data.tenantData_v.ElementAt(j);
                    if (build_trg.parent.floor != tenant.floor)
                    {
                        continue;
                    }
                    // Skips the source itself (same body_x[0]) and any play-kind tenant, so bonus
                    // bits land only on non-play tenants.
                    if (build_trg.parent.body_x[0] == tenant.body_x[0])
                    {
                        continue;
                    }
                    if (build_trg.parent.chip_tenant.kind_ == (int)ChipTenant.KIND.PLAY)
                    {
                        continue;
                    }

                    // 2ť
                    int idx = p_data.GetEquipBuildIndex(tenant.chip_tenant);
                    // The bit position comes from GetEquipBuildIndex for the source's chip;
                    // BitUtil.On adds the bit without clearing others, so several sources can mark
                    // the same tenant.
                    build_trg.flg_equipBonus = BitUtil.On(build_trg.flg_equipBonus, 1 << idx);

                    // *************************************************************
                    // t¤Ś]¿Ę£ß
                    // ŤUXvŞKvÉÁĘĚą
                    // *************************************************************
                    if (flg_ef)
                    {
                        // With flg_ef set, SetParamData also receives the source's tenantData;
                        // without it only the bit is recorded.
                        build_trg.SetParamData(true, tenant.tenantData);
                    }

                }
            }
        }
        // *************************************************************
        // Xvās@n»č
        // *************************************************************
        public static void Ch_spFloorMain(Tenant build_tenant)
        {
            // Slots 0 and 1 hold the two tenants to the left (1 is the nearest), slots 2 and 3 the
            // two to the right (2 is the nearest); a missing neighbour stays null.
            Tenant[] base_tenant = new Tenant[4];

            // ÉðžĚXŤ»¤
            base_tenant[1] = ChPutTenant(build_tenant, -1);
            // The second left neighbour is looked up only when the first exists, and the same
            // holds on the right.
            if (base_tenant[1] != null)
            {
                base_tenant[0] = ChPutTenant(base_tenant[1], -1);
            }

            // ÉðEĚXŤ»¤
            base_tenant[2] = ChPutTenant(build_tenant, 1);
            if (base_tenant[2] != null)
            {
                base_tenant[3] = ChPutTenant(base_tenant[2], 1);
            }


            // XPA[ĚÝčÝő
            int ch_result = 0;
            bool flg_spFloor = false;
            // Slides over the neighbour pairs (0,1), (1,2) and (2,3), so the built tenant is tried
            // as the right end, the middle and the left end of a trio; a pair with a null slot is
            // skipped, and more than one pair can match.
            for (int i = 0; i < 3; i++)
            {
                if (base_tenant[i] != null && base_tenant[i + 1] != null)
                {
                    ch_result = Ch_spFloor(base_tenant[i], base_tenant[i + 1], build_tenant);

                    if (ch_result != -1)
                    {
                        // ŚÁÝ·êĐ łm³gŞÁ·újÉXvBÁ»È
                        base_tenant[i].SetSpFloorData(ch_result, true);
                        base_tenant[i + 1].SetSpFloorData(ch_result, true);
                        build_tenant.SetSpFloorData(ch_result, true);
                        // A`[iìŹNPA[Ěē
                        if (PlayerData.GetInstance().spFloor_numFind[ch_result] != true)
                        {
                            // The first time a recipe is found, Cal_departSalePoint gets 1; later
                            // matches of an already found recipe pass 0.
                            PlayerData.GetInstance().Cal_departSalePoint(PlayerData.SALEPID_SPFLOOR, 1);
                        }
                        else
                        {
                            PlayerData.GetInstance().Cal_departSalePoint(PlayerData.SALEPID_SPFLOOR, 0);
                        }
                        // The recipe is marked found only after the check above, so that check
                        // still sees the earlier value.
                        PlayerData.GetInstance().spFloor_numFind[ch_result] = true;
                        flg_spFloor = true;
                    }
                }
            }


            // ŚÁÁ½êAÜŞîńÍ¶ČĆ«ÝĆ«
            if (flg_spFloor)
            {
                
                PlayerData pdat = PlayerData.GetInstance();
                // The event runs only while the EVENT_ACT3_INIT_SPFLOOR bit is clear; the bit is
                // set before ExecEvent, so later matches skip it.
                if (BitUtil.Check(pdat.flg_eventAct3, PlayerData.EVENT_ACT3_INIT_SPFLOOR) == false)
                {
                    pdat.flg_eventAct3 = BitUtil.On(pdat.flg_eventAct3, PlayerData.EVENT_ACT3_INIT_SPFLOOR);

                    // XAbv
                    main.AppData.GetInstance().ExecEvent(7, main.AppData.GetInstance().save_.strs[0]);
                }
            }
            // XvŞã©ńŠ
            SetDepartSpFloorInfo();

        }

        // *************************************************************
        // XvāŤčÝń¸°½Ę£ß
        // *************************************************************
        // ÂK¦őXvAcÂKÜ@tL@EÁ
        // tL@ÉµŔß+1Ě·³tH[~?úłoČ©Á½Ě½ ŔŤĚĹٲŻwIĹŤ»tĘĚ(ŚĚăðm鎊ăðpóÍń¸@SĚ_mą čú)
        private static int Ch_spFloor(Tenant t1, Tenant t2, Tenant t3)
        {
            // Returns the index of the first recipe whose three chip ids equal those of t1, t2 and
            // t3 in any order, or -1 if none matches; all three tenants must have a chip_tenant.
            int ch_result = -1;
            main.AppData apdat = main.AppData.GetInstance();
            // ÁͧA2ÓA2Ó@AGĆEúñ±řĚź|õLHń¸°½æû²Ş
            for (int i = 0; i < apdat.spFloor.Length; i++)
            {
                // j picks the recipe slot t1 occupies; the other two slots are (j + 1) % 3 and (j
                // + 2) % 3, and t2 and t3 may fill them either way round, so all six orders are
                // covered. For ids {5, 8, 9} and t1 = 8, j = 1 leaves slots 2 and 0, so t2 = 9
                // with t3 = 5 matches, and so does t3 = 9 with t2 = 5.
                for (int j = 0; j < 3; j++)
                {
                    // *************************************************************
                    // XPAĚ y j óoľ E z ŢŮ
                    // ^µß«@jH¸ÄĄAEHjHA¸É
                    // *************************************************************
                    if (t1.chip_tenant.id_ == apdat.spFloor[i].spFloorId[j])
                    {
                        int temp_sp = (j + 1) % 3;
                        if (t2.chip_tenant.id_ == apdat.spFloor[i].spFloorId[temp_sp])
                        {
                            int temp_sp2 = (j + 2) % 3;
                            if (t3.chip_tenant.id_ == apdat.spFloor[i].spFloorId[temp_sp2])
                            {
                                return i;
                            }
                        }

                        // *************************************************************
                        // XPAĚ y j ŢŮ E ó oľ zžăiŤ
                        // ^µß«@jH¸ÄĄAEHjHA¸É
                        // *************************************************************
                        if (t3.chip_tenant.id_ == apdat.spFloor[i].spFloorId[temp_sp])
                        {
                            // Second case: the same two slots with t2 and t3 swapped.
                            int temp_sp2 = (j + 2) % 3;
                            if (t2.chip_tenant.id_ == apdat.spFloor[i].spFloorId[temp_sp2])
                            {
                                return i;
                            }
                        }
                    }
                }
            }

            return ch_result;
        }

        // *************************************************************
        // ÉðžũE¤ŕ½óXŤÝč·é
        // ßś¬{Ý>=N;                                    N?{ÝÉI<Wßś¬Ě³4₯NC>N
        // *************************************************************
        private static Tenant ChPutTenant(Tenant base_t, int direct)
        {
            // Returns the tenant beside base_t on its row, to the right for direct 1 or to the
            // left for direct -1. It returns null when that spot is off the 30-column row, not
            // part of a tenant, has no chip, or has a NULL or BASE chip.
            Tenant[][] t_map = Map.GetInstance().tenant;
            int t_y = base_t.body_y[0];
            int t_x = 0;
            if (direct == 1)
            {
                // To the right, the first column past base_t's width: a tenant at x 4 with
                // size_yoko 3 probes column 7, and a probe beyond 29 fails the range check below.
                t_x = base_t.body_x[0] + base_t.size_yoko[0];
            }
            else if (direct == -1)
            {
                // To the left, the column just before base_t is validated, then replaced by the
                // body_x[0] stored in that cell, so the result is the cell at that body_x[0]
                // rather than the adjacent column.
                t_x = base_t.body_x[0] - 1;
                // ©CžEšē
                if (t_x >= 0)
                {
                    if (!t_map[t_y][t_x].flg_exist)
                    {
                        return null;
                    }
                    if (t_map[t_y][t_x].chip_tenant == null)
                    {
                        return null;
                    }
                    if (t_map[t_y][t_x].chip_tenant.type_ == (int)ChipTenant.TYPE.NULL ||
                        t_map[t_y][t_x].chip_tenant.type_ == (int)ChipTenant.TYPE.BASE)
                    {
                        return null;
                    }
                    // éüé[éüCÉXŤŞăéć¤Éú»
                    t_x = t_map[t_y][t_x].body_x[0];
                }
                else
                {
                    return null;
                }
            }

            // Shared validation for both directions; it runs again for the left case because t_x
            // may now point to another cell.
            if (t_x <= 29 && t_x >= 0)
            {
                if (!t_map[t_y][t_x].flg_exist)
                {
                    return null;
                }
                if (t_map[t_y][t_x].chip_tenant == null)
                {
                    return null;
                }
                if (t_map[t_y][t_x].chip_tenant.type_ == (int)ChipTenant.TYPE.NULL ||
                    t_map[t_y][t_x].chip_tenant.type_ == (int)ChipTenant.TYPE.BASE)
                {
                    return null;
                }
                return t_map[t_y][t_x];
            }
            return null;
        }



        /// <summary>
        /// Rebuilds spFloor_numExist from scratch: a recipe counts as existing if any tenant's
        /// flg_spFloor has its bit set.
        /// </summary>
        public static void SetDepartSpFloorInfo()
        {
            main.AppData apdat_ = main.AppData.GetInstance();
            PlayerData p_data = PlayerData.GetInstance();
            TenantData td = null;

            // ³ćŔı
            for (int j = 0; j < p_data.spFloor_numExist.Length; j++)
            {
                p_data.spFloor_numExist[j] = false;
            }
            // łęž
            for (int i = 0; i < p_data.tenantData_v.Size(); i++)
            {
                td = (TenantData)p_data.tenantData_v.ElementAt(i);
                for (int j = 0; j < apdat_.spFloor.Length; j++)
                {
                    // The shift binds tighter than &, so this tests bit j of flg_spFloor as recipe
                    // j and compares the result with FLG_SPFLOOR.OFF.
                    if ((td.flg_spFloor & 1 << j) != (int)TenantData.FLG_SPFLOOR.OFF)
                    {
                        p_data.spFloor_numExist[j] = true;
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds spFloor_numBuild: a recipe is buildable only if it has been found and all three
        /// of its chip ids are set in chipModel_find, wherever tenants stand on the map.
        /// </summary>
        public static void SetDepartSpFloorBuild()
        {
            PlayerData p_data = PlayerData.GetInstance();
            main.AppData apdat_ = main.AppData.GetInstance();

            for (int i = 0; i < p_data.spFloor_numBuild.Length; i++)
            {
                p_data.spFloor_numBuild[i] = false;
            }

            SpFloor sp_floor = null;
            for (int i = 0; i < p_data.spFloor_numFind.Length; i++)
            {
                if (!p_data.spFloor_numFind[i])
                {
                    continue;
                }
                sp_floor = apdat_.spFloor[i];
                if (p_data.chipModel_find[sp_floor.spFloorId[0]] &&
                    p_data.chipModel_find[sp_floor.spFloorId[1]] &&
                    p_data.chipModel_find[sp_floor.spFloorId[2]])
                {

                    p_data.spFloor_numBuild[i] = true;
                }
            }
        }
    }
}
