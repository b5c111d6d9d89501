/*
 * String cache over the in-process memory cache; entries are set without expiry options.
 */
using Microsoft.Extensions.Caching.Memory;

namespace DORDEBEXWCS_Core.Caches
{
    public interface ICacheService
    {
        string Get(string key);
        bool Exists(string key);
        void Add(string key, string value);
    }

    public class MemoryCacheService : ICacheService
    {
        private readonly IMemoryCache _cache;

        public MemoryCacheService(IMemoryCache cache)
        {
            _cache = cache;
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public string Get(string key) => _cache.Get<string>(key);

        /// <summary>
        /// True even when the stored value is null.
        /// </summary>
        public bool Exists(string key) => _cache.TryGetValue(key, out _);

        public void Add(string key, string value) => _cache.Set(key, value);
    }
}
