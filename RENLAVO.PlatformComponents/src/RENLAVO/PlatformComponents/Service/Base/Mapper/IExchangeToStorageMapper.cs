using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Base.Mapper
{
    /// <summary>
    /// Maps the models the server sends (exchange models) to the models kept in storage.
    /// </summary>
    public interface IExchangeToStorageMapper<out TStorageModel, in TExchangeModel>
    {
        TStorageModel ToStorageModel(TExchangeModel exchangeModel);

        IEnumerable<TStorageModel> ToStorageModelEnumerable(IEnumerable<TExchangeModel> exchangeModels);
    }
}
