using System.Collections.Generic;
using System.Linq;
using RENLAVO.PlatformComponents.Service.Base.Util;

namespace RENLAVO.PlatformComponents.Service.Base.Mapper
{
    /// <summary>
    /// Base of the model mappers: a subclass maps a single object in each step, and this class
    /// gives the null-checked, optional and collection variants on top.
    /// </summary>
    public abstract class ModelMapperBase<TServiceModel, TStorageModel, TExchangeModel>
        : IModelMapper<TServiceModel, TStorageModel, TExchangeModel>
        where TServiceModel : class
        where TStorageModel : class
        where TExchangeModel : class
    {
        /// <summary>
        /// Maps one stored object; it is never called with null.
        /// </summary>
        protected abstract TServiceModel MapToServiceModel(TStorageModel storageModel);

        /// <summary>
        /// Maps one exchange object; it is never called with null.
        /// </summary>
        protected abstract TStorageModel MapToStorageModel(TExchangeModel exchangeModel);

        public TServiceModel ToServiceModel(TStorageModel storageModel)
        {
            Check.ArgumentIsNotNull(storageModel, nameof(storageModel));
            return MapToServiceModel(storageModel);
        }

        public TServiceModel ToOptionalServiceModel(TStorageModel storageModel)
        {
            return storageModel == null ? null : MapToServiceModel(storageModel);
        }

        /// <summary>
        /// Null entries are skipped. The result is evaluated lazily.
        /// </summary>
        public IEnumerable<TServiceModel> ToServiceModelEnumerable(IEnumerable<TStorageModel> storageModels)
        {
            Check.ArgumentIsNotNull(storageModels, nameof(storageModels));
            return storageModels.Where(m => m != null).Select(MapToServiceModel);
        }

        public List<TServiceModel> ToServiceModelList(IEnumerable<TStorageModel> storageModels)
        {
            return ToServiceModelEnumerable(storageModels).ToList();
        }

        public TStorageModel ToStorageModel(TExchangeModel exchangeModel)
        {
            Check.ArgumentIsNotNull(exchangeModel, nameof(exchangeModel));
            return MapToStorageModel(exchangeModel);
        }

        public TStorageModel ToOptionalStorageModel(TExchangeModel exchangeModel)
        {
            return exchangeModel == null ? null : MapToStorageModel(exchangeModel);
        }

        /// <summary>
        /// Null entries are skipped. The result is evaluated lazily.
        /// </summary>
        public IEnumerable<TStorageModel> ToStorageModelEnumerable(IEnumerable<TExchangeModel> exchangeModels)
        {
            Check.ArgumentIsNotNull(exchangeModels, nameof(exchangeModels));
            return exchangeModels.Where(m => m != null).Select(MapToStorageModel);
        }

        public List<TStorageModel> ToStorageModelList(IEnumerable<TExchangeModel> exchangeModels)
        {
            return ToStorageModelEnumerable(exchangeModels).ToList();
        }
    }
}
