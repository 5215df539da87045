#!/usr/bin/env bash
# Starts one program of the suite with what it needs from stubs/: ./start.sh NAME
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  *) echo "usage: ./start.sh NAME (no program can start yet)"; exit 2 ;;
esac
