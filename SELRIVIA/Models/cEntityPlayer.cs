/*
 * Player record with string fields for profile, club and image data, plus a cErro flag and
 * cerrodesc text.
 */
using System;
using System.Collections.Generic;

namespace SELRIVIA.Models
{
    public class cEntityPlayer
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can Add or enumerate without a null
        /// check unless a setter replaces them with null.
        /// </summary>
        public List<string> listapaises { get; set; } = new List<string>();
        public List<string> listaposicao { get; set; } = new List<string>();
        public string clubeid { get; set; }
        public string clube { get; set; }
        public string nome { get; set; }
        public string idade { get; set; }

        public string imagem { get; set; }
        public string posicao { get; set; }
        public string valor { get; set; }
        public string pais { get; set; }
        public string linkjogador { get; set; }
        public string numero { get; set; }
        public string imagemclube { get; set; }
        public string cBgColor { get; set; }
        public Boolean cErro { get; set; }
        public string cerrodesc { get; set; }
    }
}
