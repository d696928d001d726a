// Stand-in for the workbench host: the import of POUs from exchange files. An exchange file has
// the format of the XML import files (ISaGRAF.Acf.DataImport); a password attribute on its root
// (the SHA-256 of the password's UTF-8 text, as hex) protects it.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using ISaGRAF.Acf.Control;
using ISaGRAF.Acf.DataImport;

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
            return GetPouList(exchangeFilePath, null);
        }

        public IEnumerable<string> GetPouList(string exchangeFilePath, UserNameSecurityToken token)
        {
            return Open(exchangeFilePath, token).Elements("Pou").Select(p => (string)p.Attribute("name")).ToList();
        }

        public void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping)
        {
            ImportPous(exchangeFilePath, target, mapping, null);
        }

        public void ImportPous(string exchangeFilePath, IAcfPouCollectionProvider target, IDictionary<string, bool> mapping, UserNameSecurityToken token)
        {
            Isa5ImportFile.AllOrNothing(target.Pous, () => Isa5ImportFile.ImportPous(target, Open(exchangeFilePath, token), mapping));
        }

        /// <summary>
        /// The file's root, once the token's password matches the file's; a file without a
        /// password opens with or without one.
        /// </summary>
        private static XElement Open(string path, UserNameSecurityToken token)
        {
            var root = Isa5ImportFile.Load(path);
            var password = (string)root.Attribute("password");
            if (password != null && (token == null || !string.Equals(password, Hash(token.Password), StringComparison.OrdinalIgnoreCase)))
            {
                throw new UnauthorizedAccessException("The exchange file is protected, and the password is missing or wrong: " + path);
            }
            return root;
        }

        private static string Hash(string password)
        {
            using (var sha = SHA256.Create())
            {
                var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
                return string.Concat(bytes.Select(b => b.ToString("x2")));
            }
        }
    }
}
