/*
 * Builds a breadcrumb of a geo area's ancestors by following parent ids through a flat list,
 * nearest parent first, joined by " > ".
 */
using de.bravavex.vellania.dd.BaseComponents;
using RENLAVO.PlatformComponents.Service.GeoArea.Exchange.Model;
using System.Collections.Generic;
using System.Linq;

namespace de.bravavex.vellania.dd.SharedUI.Authentication.GeoAreaSelection.ViewCells
{
    public class SearchCellHelper
    {
        public SearchCellHelper(List<ClientGeoAreaExchangeModel> flatGeoAreaList)
        {
            FlatGeoAreaList = flatGeoAreaList;
        }

        private List<ClientGeoAreaExchangeModel> FlatGeoAreaList { get; set; }

        public string GetParentNames(string geoAreaId)
        {
            try
            {
                // With duplicate ids, the first match in the list is used.
                ClientGeoAreaExchangeModel? currentNode = FlatGeoAreaList.FirstOrDefault(n => n.Id == geoAreaId);

                string parentNames = "";

                // The walk stops at a root or an unknown id; for C under B under A, C gives "B >
                // A", leaving out its own name.
                while (currentNode?.ParentGeoAreaId != null)
                {
                    currentNode = FlatGeoAreaList.FirstOrDefault(n => n.Id == currentNode.ParentGeoAreaId);

                    // An unnamed ancestor adds nothing, but the walk still continues past it.
                    if (currentNode?.Name != null)
                    {
                        parentNames += currentNode.Name;
                        if (currentNode.ParentGeoAreaId != null)
                        {
                            parentNames += " > ";
                        }
                    }
                }

                return parentNames;
            }
            catch (System.Exception e)
            {
                // A failure returns an empty string, the same result as an area with no ancestors.
                Logger.Error(e.Message, e);
                return string.Empty;
            }
        }
    }
}
