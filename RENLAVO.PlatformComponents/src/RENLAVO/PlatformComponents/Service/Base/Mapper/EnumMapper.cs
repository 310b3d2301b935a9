using System;
using System.Collections;
using System.Collections.Generic;

namespace RENLAVO.PlatformComponents.Service.Base.Mapper
{
    /// <summary>
    /// Maps the values of a server enum to a local enum. Filled with a collection initializer:
    /// <c>new MyMapper { { Server.A, Local.A }, ... }</c>.
    /// </summary>
    public class EnumMapper<TSource, TTarget> : IEnumerable<KeyValuePair<TSource, TTarget>>
        where TSource : struct, Enum
        where TTarget : struct, Enum
    {
        private readonly Dictionary<TSource, TTarget> _map = new Dictionary<TSource, TTarget>();

        /// <summary>
        /// Adds a mapping; each source value may be mapped once.
        /// </summary>
        public void Add(TSource source, TTarget target)
        {
            _map.Add(source, target);
        }

        /// <summary>
        /// The mapped value; throws for a value without a mapping.
        /// </summary>
        public TTarget MapFrom(TSource source)
        {
            if (_map.TryGetValue(source, out var target))
            {
                return target;
            }
            throw new ArgumentOutOfRangeException(nameof(source), source,
                $"No mapping from {typeof(TSource).Name} to {typeof(TTarget).Name}");
        }

        /// <summary>
        /// The mapped value, or the fallback for null and for a value without a mapping.
        /// </summary>
        public TTarget MapFrom(TSource? source, TTarget fallback = default(TTarget))
        {
            if (source.HasValue && _map.TryGetValue(source.Value, out var target))
            {
                return target;
            }
            return fallback;
        }

        public bool TryMapFrom(TSource source, out TTarget target)
        {
            return _map.TryGetValue(source, out target);
        }

        public IEnumerator<KeyValuePair<TSource, TTarget>> GetEnumerator()
        {
            return _map.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
