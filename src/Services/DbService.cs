/*
 * Keeps one LiteDB database file in the local application data folder and exposes its DeviceInfo
 * collection of DeviceKey records through a single shared instance that is created on first use.
 * Callers reach it through Instance. The first access opens the file and the collection, and every
 * later access reuses them. Add, update and delete each look up the record whose Id is 1. They
 * report failure as a message string instead of throwing, and null means success.
 */
using System;
using System.IO;
using System.Linq;
using LiteDB;
using EldaTra.Models;

namespace EldaTra.Services
{
    public sealed class DbService
    {
        #region Constructor
        /// <summary>
        /// Lazy&lt;T&gt; with its default mode runs the factory once, even if several threads touch
        /// Instance at the same time.
        /// </summary>
        static readonly Lazy<DbService> _db = new Lazy<DbService>(() =>
        {
            return new DbService();
        });

        /// <summary>
        /// Private, so Instance is the only way to get an object of this class.
        /// </summary>
        DbService()
        {
           var path =  Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JalrevioDb.db");

            _liteDb = new LiteDatabase(path);
            _lstKeys = _liteDb.GetCollection<DeviceKey>("DeviceInfo");
        }
        #endregion

        #region PublicMethods and Properties
        public static DbService Instance => _db.Value;
        /// <summary>
        /// Held in memory only. Callers set it after reading the store, and nothing here writes it
        /// to the collection.
        /// </summary>
        internal DeviceKey DeviceKey { get; set; }
        
        public bool IsDeviceInfoExist() => _lstKeys.Count() > 0;
      
        /// <summary>
        /// Returns the first stored record, or null when the collection is empty.
        /// </summary>
        public DeviceKey GetDeviceInfo() => _lstKeys.FindAll().FirstOrDefault();
       
        public string AddDeviceKey(DeviceKey key)
        {
            try
            {
                // Only a record with Id 1 blocks the insert. The key being added is inserted with
                // whatever Id it carries.
                if(_lstKeys.Find(x=>x.Id == 1).FirstOrDefault() != null)
                {
                    return "Data already exist";
                }
                _lstKeys.Insert(key);
                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }

        public string UpdateDeviceKey(DeviceKey key)
        {
            try
            {
                // Only Email and UniqueKey are copied over, so the stored Id and DeviceId stay
                // unchanged.
                var row = _lstKeys.Find(x => x.Id == 1).FirstOrDefault();

                if(row == null) return "Invalid record";

                row.Email = key.Email;
                row.UniqueKey = key.UniqueKey;
                _lstKeys.Update(row);

                return null;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public string DeleteDeviceKey(DeviceKey key)
        {
            try
            {
                // The key argument is not consulted. The number of removed rows is not checked, so
                // null comes back even when no row matched.
                _lstKeys.DeleteMany(i => i.Id == 1);

                return null;
            }
            catch(Exception e)
            {
                return e.Message;
            }
          
        }

        #endregion

        #region PrivateMethods and Properties
        LiteDatabase _liteDb;
        ILiteCollection<DeviceKey> _lstKeys;
        #endregion
    }
}
