using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Base.Mapper
{
    /// <summary>
    /// Maps the models a repository keeps in storage to the models a service hands out.
    /// </summary>
    public interface IStorageToServiceMapper<out TServiceModel, in TStorageModel>
    {
        TServiceModel ToServiceModel(TStorageModel storageModel);

        IEnumerable<TServiceModel> ToServiceModelEnumerable(IEnumerable<TStorageModel> storageModels);
    }
}
