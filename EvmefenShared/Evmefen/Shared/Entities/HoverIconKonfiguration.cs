/*
 * Holds the hover icon priority matrices for each building kind and picks the one that applies to
 * a given building and state. Get classifies the building by its unique id through GebaeudeHelper,
 * then scans that kind's list and returns the first matrix whose CanHandleHoverIconState accepts
 * both the state and the id. HasError validates every matrix list in a fixed order and stops at
 * the first message it finds.
 */
using Evmefen.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    [Serializable]
    public class HoverIconKonfiguration
    {
        /// <summary>
        /// One list per building kind that can show hover icons; Get tries the entries of a list in
        /// list order.
        /// </summary>
        [DataMember]
        public List<FeatureHoverIconPriorityMatrix> FeatureHoverIconPriorityMatrix;

        [DataMember]
        public List<TrainingHoverIconPriorityMatrix> TrainingHoverIconPriorityMatrix;

        [DataMember]
        public List<LootboxHoverIconPriorityMatrix> LootboxHoverIconPriorityMatrix;

        [DataMember]
        public List<ItemHoverIconPriorityMatrix> ItemHoverIconPriorityMatrix;

        [DataMember]
        public List<TransfermarktHoverIconPriorityMatrix> TransfermarktHoverIconPriorityMatrix;

        /// <summary>
        /// Returns null for decoration and landscape buildings, for any kind not listed in the
        /// switch, and when no matrix in the matching list accepts the state and id.
        /// </summary>
        public HoverIconPriorityMatrix Get(Enum state, string gebaudeUniqueId)
        {
            switch (GebaeudeHelper.GetType(gebaudeUniqueId))
            {
                case GebaeudeTyp.Feature:
                    return GetHoverIconPriorities(FeatureHoverIconPriorityMatrix, state, gebaudeUniqueId);
                case GebaeudeTyp.Training:
                    return GetHoverIconPriorities(TrainingHoverIconPriorityMatrix, state, gebaudeUniqueId);
                case GebaeudeTyp.Lootbox:
                    return GetHoverIconPriorities(LootboxHoverIconPriorityMatrix, state, gebaudeUniqueId);
                case GebaeudeTyp.Item:
                    return GetHoverIconPriorities(ItemHoverIconPriorityMatrix, state, gebaudeUniqueId);
                case GebaeudeTyp.Deko:
                    return null;
                case GebaeudeTyp.Landschaft:
                    return null;
                case GebaeudeTyp.Transfermarkt:
                    return GetHoverIconPriorities(TransfermarktHoverIconPriorityMatrix, state, gebaudeUniqueId);
            }

            return null;
        }

        /// <summary>
        /// Checks the feature, item, training, lootbox and transfer market matrices in that order
        /// and returns the first non-empty message, or an empty string when all pass; every list
        /// must be set, since Count is read on each.
        /// </summary>
        public string HasError(DataPackage dataPackage)
        {
            for (int i = 0; i < FeatureHoverIconPriorityMatrix.Count; i++)
            {
                string errorMessageOfFeature = FeatureHoverIconPriorityMatrix[i].HasError();
                if (errorMessageOfFeature != string.Empty)
                {
                    return errorMessageOfFeature;
                }
            }

            for (int i = 0; i < ItemHoverIconPriorityMatrix.Count; i++)
            {
                string errorMessageOfItems = ItemHoverIconPriorityMatrix[i].HasError();
                if (errorMessageOfItems != string.Empty)
                {
                    return errorMessageOfItems;
                }
            }

            for (int i = 0; i < TrainingHoverIconPriorityMatrix.Count; i++)
            {
                string errorMessageOfTraining = TrainingHoverIconPriorityMatrix[i].HasError();
                if (errorMessageOfTraining != string.Empty)
                {
                    return errorMessageOfTraining;
                }
            }

            for (int i = 0; i < LootboxHoverIconPriorityMatrix.Count; i++)
            {
                string errorMessageOfLootbox = LootboxHoverIconPriorityMatrix[i].HasError();
                if (errorMessageOfLootbox != string.Empty)
                {
                    return errorMessageOfLootbox;
                }
            }

            for (int i = 0; i < TransfermarktHoverIconPriorityMatrix.Count; i++)
            {
                string errorMessageOfTransfermarkt = TransfermarktHoverIconPriorityMatrix[i].HasError();
                if (errorMessageOfTransfermarkt != string.Empty)
                {
                    return errorMessageOfTransfermarkt;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Linear first-match search: if the matrix at index 0 is marked UseAsDefault and the one
        /// at index 1 maps this id, index 0 wins because it is checked first; an empty list gives
        /// null.
        /// </summary>
        private HoverIconPriorityMatrix GetHoverIconPriorities<T>(List<T> hoverIconsConfig, Enum state, string uniqueId) where T : HoverIconPriorityMatrix
        {
            foreach (var hoverIconPriority in hoverIconsConfig)
            {
                if (hoverIconPriority.CanHandleHoverIconState(state, uniqueId))
                {
                    return hoverIconPriority;
                }
            }

            return null;
        }
    }
}
