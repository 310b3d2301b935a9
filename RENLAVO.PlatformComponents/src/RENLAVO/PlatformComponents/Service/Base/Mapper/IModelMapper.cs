using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Base.Mapper
{
    /// <summary>
    /// Maps in both steps of a service's data flow: exchange model to storage model, and storage
    /// model to service model. The optional variants map null to null; the list variants return
    /// a new list.
    /// </summary>
    public interface IModelMapper<TServiceModel, TStorageModel, TExchangeModel>
        : IStorageToServiceMapper<TServiceModel, TStorageModel>, IExchangeToStorageMapper<TStorageModel, TExchangeModel>
    {
        TServiceModel ToOptionalServiceModel(TStorageModel storageModel);

        List<TServiceModel> ToServiceModelList(IEnumerable<TStorageModel> storageModels);

        TStorageModel ToOptionalStorageModel(TExchangeModel exchangeModel);

        List<TStorageModel> ToStorageModelList(IEnumerable<TExchangeModel> exchangeModels);
    }
}
