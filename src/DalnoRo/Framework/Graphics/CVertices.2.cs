namespace DalnoRo.Framework.Graphics
{
    public partial struct SVertex
    {
        /// <summary>
        /// Copies the position, normal and texture coordinates of a render vertex; its tangent and
        /// padding are dropped.
        /// </summary>
        public SVertex(SRenderVertex p_RenderVertex)
        {
            this.Position = p_RenderVertex.Position;
            this.Normal = p_RenderVertex.Normal;
            this.TextureCoordinates = p_RenderVertex.TextureCoordinates;
        }
    }
}
