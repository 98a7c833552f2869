/*
 * Keeps a key-value context shared across scenes. Reads return null for absent keys, and writes
 * overwrite. Save, Load, Resolve and DeletePersistController throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using Controllers;

namespace Managers
{
    public class GlobalPersistManager : IPersistManager
    {
        /// <summary>
        /// The dictionary is static, so every instance shares it, and each new instance replaces it
        /// with an empty one.
        /// </summary>
        private static Dictionary<string, object> _context;
        
        private HashSet<IPersistController> _persistControllers;
        
        public GlobalPersistManager()
        {
            _context = new Dictionary<string, object>();
            _persistControllers = new HashSet<IPersistController>();
        }
        public void Save()
        {
            throw new NotSupportedException();
        }

        public void Load()
        {
            throw new NotSupportedException();
        }

        public void Resolve(IPersistController controller)
        {
            throw new NotSupportedException();
        }

        public void DeletePersistController(IPersistController controller)
        {
            throw new NotSupportedException();
        }

        public object GetSceneContext(string key)
        {
            if (_context.TryGetValue(key, out var point))
            {
                return point;
            }

            return null;
        }

        public void SetSceneContext(string key, object value)
        {
            _context[key] = value;
        }

        public void ResetContext()
        {
            _context.Clear();
            _persistControllers.Clear();
        }
    }
}
