/*
 * Creates the PLC-linked HMI push-button variables, over either ADS or OPC. The two Init overloads
 * fill the same static fields with the same symbol paths. All fields stay null until one Init has
 * run. A later call replaces every field and rebuilds the list.
 */
using Selmo.Core;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ElriTor
{
    public static class Variables
    {
        /// <summary>
        /// g_HMI_Pb_bAutomatikHand
        /// </summary>
        public static ItemVariable g_HMI_Pb_bAutomatikHand; 

        public static ItemVariable g_HMI_Pb_bAutomatikRelease; 

        public static ItemVariable g_HMI_Pb_bReset; 

        /// <summary>
        /// g_HMI_Pb_bSeqResets
        /// </summary>
        public static List<ItemVariable> g_HMI_Pb_bSeqResets;

        
        /// <summary>
        /// The ADS overload declares each item's type as bool explicitly.
        /// </summary>
        public static void Init(AdsController c, SelmoCreatorPlant plant)
        {
            g_HMI_Pb_bAutomatikHand = new ItemAds(c, "GVL_Global_HMI.stHmiIf.xHmiAutoManMode", typeof(bool));
            g_HMI_Pb_bAutomatikRelease = new ItemAds(c, "GVL_Global_HMI.stHmiIf.xHmiAutomaticRelease", typeof(bool));
            g_HMI_Pb_bReset = new ItemAds(c, "GVL_Global_HMI.stHmiIf.xHmiFaultReset", typeof(bool));

            g_HMI_Pb_bSeqResets = new List<ItemVariable>();
            // One reset item is added per sequence, zone by zone and in sequence order within each
            // zone. A sequence whose SequenceGvlHmiName is "A" yields "A.stHmiIf.xHmiPbReset". A
            // plant with no sequences gives an empty list, not null.
            foreach (SelmoCreatorHwZone zone in plant.HwZones)
            {
                foreach (SelmoCreatorSequence seq in zone.Sequences)
                {
                    g_HMI_Pb_bSeqResets.Add(new ItemAds(c, seq.SequenceGvlHmiName + ".stHmiIf.xHmiPbReset", typeof(bool)));
                }
            }
        }

        /// <summary>
        /// The OPC overload passes only the controller and symbol path, with no type.
        /// </summary>
        public static void Init(OpcController c, SelmoCreatorPlant plant)
        {
            g_HMI_Pb_bAutomatikHand = new ItemOpc(c, "GVL_Global_HMI.stHmiIf.xHmiAutoManMode");
            g_HMI_Pb_bAutomatikRelease = new ItemOpc(c, "GVL_Global_HMI.stHmiIf.xHmiAutomaticRelease");
            g_HMI_Pb_bReset = new ItemOpc(c, "GVL_Global_HMI.stHmiIf.xHmiFaultReset");

            g_HMI_Pb_bSeqResets = new List<ItemVariable>();
            foreach (SelmoCreatorHwZone zone in plant.HwZones)
            {
                foreach (SelmoCreatorSequence seq in zone.Sequences)
                {
                    g_HMI_Pb_bSeqResets.Add(new ItemOpc(c, seq.SequenceGvlHmiName + ".stHmiIf.xHmiPbReset"));
                }
            }
        }
    }
}
