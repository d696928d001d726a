// Stand-in for the workbench host: the import of POUs from exchange files.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IdentityModel.Tokens;
using ISaGRAF.Acf.Control;

namespace ISaGRAF.Workbench.ExchangeImportExport.Internal
{
    public interface IWbExchangeImporter
    {
        IEnumerable<string> GetPouList(string exchangeFilePath);

        IEnumerable<string> GetPouList(string exchangeFilePath, UserNameSecurityToken token);

        /// <summary>
        /// Imports the POUs named in mapping; a POU that exists already is replaced where its
        /// mapping is true and kept where it is false.
        /// </summary>
        void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping);

        void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping, UserNameSecurityToken token);
    }

    [Export(typeof(IWbExchangeImporter))]
    public class WbExchangeImporter : IWbExchangeImporter
    {
        public IEnumerable<string> GetPouList(string exchangeFilePath)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<string> GetPouList(string exchangeFilePath, UserNameSecurityToken token)
        {
            throw new NotImplementedException();
        }

        public void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping)
        {
            throw new NotImplementedException();
        }

        public void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping, UserNameSecurityToken token)
        {
            throw new NotImplementedException();
        }
    }
}
